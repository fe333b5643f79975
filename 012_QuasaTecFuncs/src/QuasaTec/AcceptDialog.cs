/*
 * Shows a modal prompt with one text box and returns what was typed. Accept blocks in ShowDialog
 * until OK, or Enter through AcceptButton, closes the form, then reads the box and disposes the
 * form, so an instance serves one call.
 */
namespace QuasaTec
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    internal class AcceptDialog : Form 
    {
    	
    	private System.Windows.Forms.Label PromptText;
        private System.Windows.Forms.TextBox InputText;
    	private System.Windows.Forms.Button OKButton;
    	
    	public AcceptDialog(String prompt)
    	{
    	   	InitializeComponent();
    	   	PromptText.Text = prompt;
    	}
    	
    	private void InitializeComponent()
    	{
    	   	this.PromptText = new System.Windows.Forms.Label();
    	   	this.InputText = new System.Windows.Forms.TextBox();
    	   	this.OKButton = new System.Windows.Forms.Button();
    	   	this.SuspendLayout();
    	   	this.PromptText.AutoSize = true;
    	   	this.PromptText.Location = new System.Drawing.Point(12, 9);
    	   	this.PromptText.Name = "PromptText";
    	   	this.PromptText.Size = new System.Drawing.Size(35, 13);
    	   	this.PromptText.TabIndex = 0;
    	   	this.PromptText.Text = "label1";
    	   	this.InputText.Location = new System.Drawing.Point(15, 37);
    	   	this.InputText.Name = "InputText";
    	   	this.InputText.Size = new System.Drawing.Size(281, 20);
    	   	this.InputText.TabIndex = 1;
    	   	this.OKButton.Location = new System.Drawing.Point(303, 37);
    	   	this.OKButton.Name = "OKButton";
    	   	this.OKButton.Size = new System.Drawing.Size(75, 23);
    	   	this.OKButton.TabIndex = 2;
    	   	this.OKButton.Text = "OK";
    	   	this.OKButton.UseVisualStyleBackColor = true;
    	   	this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
    	   	this.AcceptButton = this.OKButton;
    	   	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    	   	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    	   	this.ClientSize = new System.Drawing.Size(396, 70);
    	   	this.ControlBox = false;
    	   	this.Controls.Add(this.OKButton);
    	   	this.Controls.Add(this.InputText);
    	   	this.Controls.Add(this.PromptText);
    	   	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    	   	this.MaximizeBox = false;
    	   	this.MinimizeBox = false;
    	   	this.Name = "AcceptDialog";
    	   	this.ShowIcon = false;
    	   	this.ShowInTaskbar = false;
    	   	this.Text = "ACCEPT";
    	   	this.ResumeLayout(false);
    	   	this.PerformLayout();
    	}               
    	
    	public String Accept()
    	{
    	   	String retVal = "";
    		this.ShowDialog();
    		retVal = InputText.Text;
    	    this.Dispose();
    	    return retVal;
    	}
    	
    	private void OKButton_Click(Object sender, System.EventArgs e)
    	{
    	   	Button clickedButton = (Button) sender;
    	   	Form parentForm = (Form) clickedButton.Parent;
    	   	parentForm.Close();
    	}  
    }
}
