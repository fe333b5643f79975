/*
 * Integer entry box whose Validate trims the text to check for blank, parses Text into the stored
 * value, then tests it against the range, setting IsValid and ErrorMessage through wmTextBox.
 * Setting Value rewrites Text, and setting either bound swaps the bounds if they cross.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace cyleTix.Web.UI.WebControls
{
	/// <summary>
	/// Text box that accepts a whole number within a range
	/// </summary>
	public class IntegerTextBox:wmTextBox
	{
		int _value;
		/// <summary>
		/// Defaults accept the whole int range.
		/// </summary>
		int _maxValue=int.MaxValue,_minValue=int.MinValue;

		public IntegerTextBox()
		{
		}

		public int Value
		{
			get{return _value;}
			set
			{
				_value=value;
				Text=_value.ToString();
			}
		}
		
		public int MaxValue
		{
			get{return _maxValue;}
			set
			{
				_maxValue=value;
				// Keeps min no greater than max: MinValue 10 then MaxValue 5 leaves min 5 and max
				// 10.
				if(_minValue>_maxValue)
				{
					int temp=_minValue;
					_minValue=_maxValue;
					_maxValue=temp;
				}
			}
		}

		public int MinValue
		{
			get{return _minValue;}
			set
			{
				_minValue=value;
				if(_minValue>_maxValue)
				{
					int temp=_minValue;
					_minValue=_maxValue;
					_maxValue=temp;
				}
			}
		}

		public override void Validate()
		{
			base.IsValid=true;
			if(Text.Trim()=="")
			{
				if (!AllowBlank)
				{
					base.ErrorMessage=String.Format("''{0}'' cannot be blank.",FriendlyName);
					base.IsValid=false;
				}
			}
			else
				try
				{
					// Overflow or non-numeric text throws into the catch, and the stored value
					// changes even when it is out of range.
					_value=int.Parse(Text);
					if(_value < MinValue)
					{
						base.ErrorMessage=String.Format("''{0}'' cannot be less than {1}",FriendlyName,MinValue);
						base.IsValid=false;
					}
					if(_value > MaxValue)
					{
						base.ErrorMessage=String.Format("''{0}'' cannot be more than {1}",FriendlyName,MaxValue);
						base.IsValid=false;
					}
				}
				catch
				{
					base.ErrorMessage=String.Format("''{0}'' is not a valid integer.",FriendlyName);
					base.IsValid=false;
				}
		}
	}
}
