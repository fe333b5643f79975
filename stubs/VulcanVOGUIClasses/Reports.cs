// Stand-in for the classes of the GUI class library that the report classes (013) use: the child
// application window (here a form of its own, kept with its owner) and the Range value (Min, Max).
using Vulcan;

namespace Vulcan.VO
{
	/// <summary>ChildAppWindow(oOwner, lManaged): a window that belongs to its owner.</summary>
	public class ChildAppWindow : Window
	{
		public ChildAppWindow(params __Usual[] a) : base(__Args.Get(a, 0))
		{
			__Form.ShowInTaskbar = false;
		}

		public virtual __Usual ParentWnd
		{
			get { return oParent; }
			set { oParent = value; }
		}

		public virtual __Usual Hide(params __Usual[] a)
		{
			__Form.Hide();
			return this;
		}

		/// <summary>Destroys the window and its handle.</summary>
		public override __Usual Destroy(params __Usual[] a)
		{
			if (!__Form.IsDisposed)
				__Form.Dispose();
			return this;
		}
	}

	/// <summary>Range(nMin, nMax).</summary>
	public class Range : VObject
	{
		public int Min;
		public int Max;

		public Range(params __Usual[] a)
		{
			Min = (int)__Args.Get(a, 0);
			Max = (int)__Args.Get(a, 1);
		}
	}
}
