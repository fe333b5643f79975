#pragma warning disable 1591
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using App = FTP_Explorer.Exe.Functions;

/// <summary>
/// Asks for a new directory name and refuses names already listed in aFiles.
/// </summary>
public class NewDirDialog : _NewDirDialog
{
	protected string cNewDir;
	protected __Array aFiles;

	[ClipperCallingConvention(new string[] { "oOwner", "aFiles" })]
	public NewDirDialog(params __Usual[] args) : base(args.Length > 0 ? args[0] : default(__Usual))
	{
		// aFiles holds the entries of the folder the new one goes into, the name first.
		aFiles = args.Length > 1 ? (__Array)args[1] : new __Array(new __Usual[0]);
		cNewDir = "";
	}

	public virtual __Usual NewDir
	{
		get { return cNewDir; }
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual CancelButton(params __Usual[] args)
	{
		// Cancel leaves an empty name with result 2.
		cNewDir = "";
		EndDialog(2);
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual OKButton(params __Usual[] args)
	{
		string cTemp;

		cTemp = "";

		// Upper the entered directory name
		cTemp = RT.Upper((string)oDCNewDir.TextValue);

		// Check if the entered Filename is already used.
		bool lExists = false;
		uint nLen = RT.ALen(aFiles);
		for (uint i = 0; i < nLen; i++)
		{
			// The first element of each aFiles row holds the name; the comparison ignores case.
			if (RT.Upper((string)((__Array)aFiles.__GetElement((int)i)).__GetElement(0)) == cTemp)
			{
				lExists = true;
				break;
			}
		}

		if (lExists)
		{
			// Suggested Filename is already used in selected directory.
			App.ErrBox(this, RT.StrTran(RT.LoadResString("Verzeichnis %1 besteht bereits!", 1062, App.nPLangHandle),
				"%1", cTemp));
		}
		else
		{
			// Directory does not exist, return to caller...
			cNewDir = (string)oDCNewDir.TextValue;
			// The name is returned as typed, not in upper case; the dialog stays open after a
			// duplicate.
			EndDialog(1);
		}
		return default(__Usual);
	}
}
#pragma warning restore 1591
