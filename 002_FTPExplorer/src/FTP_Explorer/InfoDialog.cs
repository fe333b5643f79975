/*
 * Dialog built on _InfoDialog whose OK button handler closes it with result 1.
 */
using Vulcan;
using Vulcan.Internal;

namespace FTP_Explorer
{
	public class InfoDialog : _InfoDialog
	{
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public InfoDialog(params __Usual[] args) : base(args)
		{
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual OkButton(params __Usual[] args)
		{
			this.EndDialog((__Usual)1);

			return default(__Usual);
		}
	}
}
