/*
 * Shows a prompt over an edit field seeded with a caller value and an optional picture; OkButton
 * copies the edited value into uInput and ends the dialog with 1, and the caller reads the result
 * through Input.
 */
#pragma warning disable 1591
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;

public class InputDialog : _InputDialog
{
	protected __Usual uInput;
	protected bool lOption;

	[ClipperCallingConvention(new string[] { "oOwner", "cPrompt", "uValue", "cPicture" })]
	public InputDialog(params __Usual[] args) : base(args.Length > 0 ? args[0] : default(__Usual))
	{
		// The prompt above the edit, which starts with the value and takes the picture.
		if (args.Length > 1 && RT.IsString(args[1]))
		{
			oDCSC_InputText.Caption = args[1];
		}
		if (args.Length > 3 && RT.IsString(args[3]))
		{
			oDCInputText.Picture = args[3];
		}
		uInput = args.Length > 2 ? args[2] : default(__Usual);
		oDCInputText.Value = uInput;
	}

	public virtual __Usual Input
	{
		get { return uInput; }
	}

	public virtual __Usual Option
	{
		get { return lOption; }
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual OkButton(params __Usual[] args)
	{
		oCCOKButton.SetFocus();

		// Copied before EndDialog so that Input holds the edited value; until OkButton runs, Input
		// keeps the start value.
		uInput = oDCInputText.Value;
		EndDialog(1);

		return default(__Usual);
	}
}
#pragma warning restore 1591
