/*
 * Text box that adds itself to the page's validators on init and removes itself on unload, so page
 * validation runs its Validate. IsValid also colors the background, and Render writes ErrorMessage
 * after the box according to Display.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace cyleTix.Web.UI.WebControls
{
	public enum DisplayType{Dynamic,None,Static}

	public class wmTextBox:TextBox, IValidator
	{

		DisplayType _Display=DisplayType.Dynamic;
		bool _blankAllowed=true;
		string _errorMessage="";
		string _friendlyName="";
		bool _valid=true;

		public DisplayType Display
		{
			get{return _Display;}
			set{_Display=value;}
		}

		public virtual bool IsValid
		{
			get{return _valid;}
			set
			{
				// Invalid shows light coral, and valid resets to white.
				_valid=value;
				if(!_valid)
					BackColor=System.Drawing.Color.LightCoral;
				else
					BackColor=System.Drawing.Color.White;
			}
		}

		public virtual string ErrorMessage
		{
			get{return _errorMessage;}
			set{_errorMessage=value;}
		}

		public string FriendlyName
		{
			get{return _friendlyName;}
			set{_friendlyName=value;}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit (e);
			Page.Validators.Add(this);
		}
  
		protected override void OnUnload(EventArgs e)
		{
			// Skips removal when the control is no longer on a page.
			if(Page!=null)
				Page.Validators.Remove(this);
			base.OnUnload (e);
			
		}


		protected override void Render(System.Web.UI.HtmlTextWriter output)
		{
			base.Render (output);
			string message;
			if(ErrorMessage!=null && ErrorMessage!="")
			{
				// The leading space separates the message from the box.
				message=" " + ErrorMessage + "";
				// Static writes any set message, Dynamic only while invalid, None never.
				if(_Display==DisplayType.Static)
				{
					output.Write(message);
				}
				else if(_Display==DisplayType.Dynamic)
				{
					if (!IsValid) 
					{	
						output.Write(message);
					}
				}
			}
		}

		public bool AllowBlank
		{
			get{return _blankAllowed;}
			set{_blankAllowed=value;}
		}

		public wmTextBox()
		{

		}

		public virtual void Validate()
		{
			// Resetting first clears an earlier failure and its color before the blank check.
			IsValid=true;
			if(!AllowBlank &&Text.Trim()=="")
			{
				ErrorMessage=String.Format("''{0}'' cannot be blank.",FriendlyName);
				IsValid=false;
			}
		}

	}
}
