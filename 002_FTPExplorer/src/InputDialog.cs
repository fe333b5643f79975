#pragma warning disable 1591
using Vulcan;
using Vulcan.Internal;

/// <summary>
/// Modal dialog that keeps the typed value for the caller after it closes.
/// </summary>
public class InputDialog : _InputDialog
{
	protected __Usual uInput;
	protected bool lOption;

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
		// Focus moves first so the edit control commits its text before Value is read.
		oCCOKButton.SetFocus();

		uInput = oDCInputText.Value;
		// Result 1 marks confirmation.
		EndDialog(1);

		return default(__Usual);
	}
}
#pragma warning restore 1591
