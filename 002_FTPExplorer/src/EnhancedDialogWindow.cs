/*
 * Extends the Vulcan DialogWindow with helpers for centering, sizing to the owner's canvas,
 * tooltips, the system close item, printing, and saving or loading control values through an
 * object passed in as oIniFile. GetControls walks the dialog's child windows and returns their
 * objects, and EnableBalloons, RestoreControlValuesFromIni and SaveControlValuesToIni each loop
 * over its default list of buttons, list boxes and edits. PostInit turns balloons on once the
 * dialog is set up. CancelButton and EndWindow both go through the EndDialog override, which drops
 * the SetKey array before handing the result to the base class.
 */
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;
using GUI = VulcanVOGUIClasses.Functions;

	public class EnhancedDialogWindow : DialogWindow
	{
		public EnhancedDialogWindow(params __Usual[] args) : base(args)
		{
		}


		/// <summary>
		/// Arguments for Win32 GetSystemMetrics, used by Center when there is no owner window:
		/// index 0 gives the screen width and 1 the height.
		/// </summary>
		private const int SM_CXSCREEN = 0;
		private const int SM_CYSCREEN = 1;
		/// <summary>
		/// Arguments for Win32 GetWindow: GW_CHILD gets the first child window and GW_HWNDNEXT gets
		/// the next sibling, which together let GetControls visit every direct child.
		/// </summary>
		private const uint GW_CHILD = 5;
		private const uint GW_HWNDNEXT = 2;

		/// <summary>
		/// Holds the flag that EscKeyClose sets, and EscKeyClose returns it.
		/// </summary>
		protected bool _lEscClose;

		/// <summary>
		/// Set once EnableBalloons has run, so that later calls do not switch tooltips on again or
		/// walk the controls a second time.
		/// </summary>
		protected bool _lBalloons;

		/// <summary>
		/// Key/action pairs that SetKey adds to; EndDialog sets this to null.
		/// </summary>
		protected __Array _aSetKey;

		protected Dimension _oMinSize;

		public override __Usual MinSize
		{
			get
			{
				return _oMinSize;
			}
			set
			{
				__Usual uValue = value;
				// Only NIL or a Dimension is stored; a value of any other type is ignored and the
				// previous minimum size stays.
				if (RT.IsNil(uValue) || RT.IsInstanceOf(__Usual.ToObject(uValue), (string)new __Symbol("DIMENSION")))
				{
					_oMinSize = (Dimension)__Usual.ToObject(uValue);
				}
			}
		}

		public virtual __Usual SetKeyArray
		{
			get
			{
				return (__Usual)_aSetKey;
			}
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CancelButton(params __Usual[] args)
		{
			// The dialog ends with result 2, which the caller can compare against the value it
			// expects for a cancel.
			this.EndDialog((__Usual)2);

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "lToZoom", "oSize" })]
		public override __Usual Center(params __Usual[] args)
		{
			__Usual lToZoom = default(__Usual);
			__Usual oSize = default(__Usual);
			int nScreenWidth;
			int nScreenHeight;

			if (args != null && args.Length > 0)
			{
				lToZoom = args[0];
				if (args.Length > 1)
					oSize = args[1];
			}
			// Zooming is on by default, so an owner that is too small is enlarged unless the
			// caller passes false.
			RT.Default(ref lToZoom, (__Usual)true);

			// The area to center in is taken from an explicit Dimension if one is given, otherwise
			// from the screen when there is no owner Window, otherwise from the owner's Size.
			if (RT.IsInstanceOfUsual(oSize, (string)new __Symbol("DIMENSION")))
			{
				nScreenWidth = (int)RT.IVarGet(__Usual.ToObject(oSize), "Width");
				nScreenHeight = (int)RT.IVarGet(__Usual.ToObject(oSize), "Height");
			}
			else if (!RT.IsInstanceOfUsual(this.Owner, (string)new __Symbol("WINDOW")))
			{
				nScreenWidth = Win32.GetSystemMetrics(SM_CXSCREEN);
				nScreenHeight = Win32.GetSystemMetrics(SM_CYSCREEN);
			}
			else // Owner is a Window...
			{
				nScreenWidth = (int)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Size")), "Width");
				nScreenHeight = (int)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Size")), "Height");

				// If the owner is narrower or shorter than this dialog, centering would give a
				// negative origin. The code then either returns without moving the dialog (lToZoom
				// false) or shows the owner with argument 1 and reads its size again.
				if ((__Usual)nScreenWidth < RT.IVarGet(__Usual.ToObject(this.Size), "Width") || (__Usual)nScreenHeight < RT.IVarGet(__Usual.ToObject(this.Size), "Height"))
				{
					if (!(bool)lToZoom)
						return default(__Usual);

					RT.__InternalSend(this.Owner, "Show", new __Usual[] { (__Usual)1 });

					nScreenWidth = (int)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Size")), "Width");
					nScreenHeight = (int)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Size")), "Height");
				}
			}

			// The dialog moves only when it fits with room to spare in both directions, because
			// the test is a strict greater-than. For example, in an 800x600 area a 400x300 dialog
			// gets origin ((800-400)/2, (600-300)/2) = (200,150), while a 800x300 dialog is not
			// moved at all.
			if (RT.IsInstanceOfUsual(this.Size, (string)new __Symbol("DIMENSION"))
				&& (__Usual)nScreenWidth > RT.IVarGet(__Usual.ToObject(this.Size), "Width")
				&& (__Usual)nScreenHeight > RT.IVarGet(__Usual.ToObject(this.Size), "Height"))
			{
				this.Origin = new Point(new __Usual[] {
					RT.Integer(((__Usual)nScreenWidth - RT.IVarGet(__Usual.ToObject(this.Size), "Width")) / (__Usual)2),
					RT.Integer(((__Usual)nScreenHeight - RT.IVarGet(__Usual.ToObject(this.Size), "Height")) / (__Usual)2) });
			}

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DisableBalloons(params __Usual[] args)
		{
			this.EnableToolTips((__Usual)false);

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual EnableBalloons(params __Usual[] args)
		{
			// Integer() cuts off the half pixel when the difference is odd, so 801 minus 400 gives
			// an x of 200.
			uint dwControls = 0;
			__Array aControls;

			if (!_lBalloons)
			{
				this.EnableToolTips((__Usual)true);

				aControls = (__Array)__Usual.ToObject(GetControls());
				dwControls = RT.ALen(aControls);
				for (uint i = 1; i <= dwControls; i++)
				{
					object oControl = __Usual.ToObject(aControls.__GetElement((int)i - 1));
					// A control gets no tooltip if its Name is empty, if it is a
					// KBWEDCONTROLWINDOW, or if it has no Hyperlabel. Each remaining control is
					// told to use its hyperlabel as its tooltip text.
					if (RT.Empty(RT.IVarGet(oControl, "Name"))
						|| RT.IsInstanceOf(oControl, (string)new __Symbol("KBWEDCONTROLWINDOW"))
						|| RT.IsNil(RT.IVarGet(oControl, "Hyperlabel")))
					{
						continue;
					}

					RT.IVarPut(oControl, "UseHLforToolTip", (__Usual)true);
				}

				_lBalloons = true;
			}

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual unsafe __Usual EnableSysClose(params __Usual[] args)
		{
			__Usual lEnable = default(__Usual);

			if (args != null && args.Length > 0)
				lEnable = args[0];

			// Only a logical false disables the item; NIL or any other value enables it. The last
			// argument to EnableMenuItem is 1 for disable and 0 for enable, and the item to change
			// is selected by the 61536 passed in the middle.
			if (RT.IsLogic(lEnable) && lEnable == (__Usual)false)
			{
				Win32.EnableMenuItem(Win32.GetSystemMenu(this.Handle(), false), 61536u, 1u);
			}
			else
			{
				Win32.EnableMenuItem(Win32.GetSystemMenu(this.Handle(), false), 61536u, 0u);
			}

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "nResult" })]
		public override __Usual EndDialog(params __Usual[] args)
		{
			__Usual nResult = default(__Usual);

			if (args != null && args.Length > 0)
				nResult = args[0];

			// The key array is set to null only when RT.InCollect() returns false.
			if (!RT.InCollect())
			{
				_aSetKey = null;
			}

			return base.EndDialog(nResult);
		}

		[ClipperCallingConvention(new string[] { "nResult" })]
		public virtual __Usual EndWindow(params __Usual[] args)
		{
			__Usual nResult = default(__Usual);

			if (args != null && args.Length > 0)
				nResult = args[0];

			this.EndDialog(nResult);

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "lClose" })]
		public virtual __Usual EscKeyClose(params __Usual[] args)
		{
			__Usual lClose = default(__Usual);

			if (args != null && args.Length > 0)
				lClose = args[0];

			// Only a logical argument changes the setting, so calling this with no argument simply
			// reads the current flag.
			if (RT.IsLogic(lClose))
			{
				((EventContext)this).Override();
				_lEscClose = (bool)lClose;
			}

			return (__Usual)_lEscClose;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual FillOwnerCanvas(params __Usual[] args)
		{
			BoundingBox oArea;

			if (RT.IsInstanceOfUsual(this.Owner, (string)new __Symbol("WINDOW"))
				&& RT.IsInstanceOfUsual(RT.IVarGet(__Usual.ToObject(this.Owner), "CanvasArea"), (string)new __Symbol("BOUNDINGBOX")))
			{
				oArea = (BoundingBox)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "CanvasArea"));
				// The dialog is made 2 units smaller than the owner's canvas in each direction;
				// for a 640x480 canvas it becomes 638x478. AdjustWindowTop is called even when
				// there is no owner window or no canvas area.
				this.Size = new Dimension(new __Usual[] { oArea.Width - (__Usual)2, oArea.Height - (__Usual)2 });
			}

			FTP_Explorer.Exe.Functions.AdjustWindowTop(this);

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "symclass" })]
		public virtual unsafe __Usual GetControls(params __Usual[] args)
		{
			__Usual symClass = default(__Usual);
			__Array aControls;
			VObject oControl;
			void* pControlWindow = Win32.GetWindow(this.Handle(), GW_CHILD);

			if (args != null && args.Length > 0)
				symClass = args[0];

			aControls = new __Array(new __Usual[0]);

			// Child windows are visited in the order GetWindow returns them, until it returns
			// null. Each handle is turned into its GUI object before the class test.
			while (pControlWindow != null)
			{
				oControl = (VObject)GUI.GetObjectByHandle(pControlWindow);

				// A non-empty symbol argument acts as a class filter. With no argument or an empty
				// symbol, the default set is BUTTON, BASELISTBOX and EDIT, including their
				// subclasses.
				if (RT.IsSymbol(symClass) && symClass != (__Usual)new __Symbol(""))
				{
					if (RT.IsInstanceOf(oControl, (string)symClass))
						RT.AAdd(aControls, (__Usual)oControl);
				}
				else
				{
					if (RT.IsInstanceOf(oControl, (string)new __Symbol("BUTTON"))
						|| RT.IsInstanceOf(oControl, (string)new __Symbol("BASELISTBOX"))
						|| RT.IsInstanceOf(oControl, (string)new __Symbol("EDIT")))
					{
						RT.AAdd(aControls, (__Usual)oControl);
					}
				}

				pControlWindow = Win32.GetWindow(pControlWindow, GW_HWNDNEXT);
			}

			return (__Usual)aControls;
		}

		[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "lModal" })]
		public override __Usual PostInit(params __Usual[] args)
		{
			// Tooltips are set up here because the child controls exist by this point and
			// GetControls can find them. The method returns the dialog itself.
			this.EnableBalloons();

			return this;
		}

		[ClipperCallingConvention(new string[] { "oPrtDevice" })]
		public override __Usual Print(params __Usual[] args)
		{
			__Usual oPrtDevice = default(__Usual);
			bool result = false;

			if (args != null && args.Length > 0)
				oPrtDevice = args[0];

			// A printer device is created only when none is passed; a supplied device is printed
			// as it is.
			bool lPrint = true;
			if (RT.IsNil(oPrtDevice))
			{
				oPrtDevice = new PrintingDevice();
				RT.IVarPut(__Usual.ToObject(oPrtDevice), "Orientation", (__Usual)2);
				// The new device's Setup result decides whether printing goes ahead; if it returns
				// false, nothing prints and the method returns false.
				lPrint = (bool)RT.__InternalSend(oPrtDevice, "Setup", new __Usual[0]);
			}
			if (lPrint)
			{
				this.Pointer = new Pointer(new __Usual[] { (__Usual)5 });
				// ApplicationExec(1) is called before and after the base Print, and the pointer is
				// switched before printing and switched again afterwards.
				GUI.ApplicationExec((__Usual)1);
				result = (bool)base.Print(oPrtDevice);
				GUI.ApplicationExec((__Usual)1);
				this.Pointer = new Pointer(new __Usual[] { (__Usual)6 });
			}

			return (__Usual)result;
		}

		[ClipperCallingConvention(new string[] { "oIniFile", "cSectionName" })]
		public virtual __Usual RestoreControlValuesFromIni(params __Usual[] args)
		{
			__Usual oIniFile = default(__Usual);
			__Usual cSectionName = default(__Usual);
			string cControlValue = "";
			string cControlName = "";
			__Array aControls;
			uint dwControls;

			if (args != null && args.Length > 0)
			{
				oIniFile = args[0];
				if (args.Length > 1)
					cSectionName = args[1];
			}

			aControls = (__Array)__Usual.ToObject(GetControls());
			dwControls = RT.ALen(aControls);
			for (uint i = 1; i <= dwControls; i++)
			{
				__Usual oControl = aControls.__GetElement((int)i - 1);
				object oTarget = __Usual.ToObject(oControl);

				cControlName = (string)RT.IVarGet(oTarget, "Name");
				// "?$?" is passed as the default value. If GetString returns exactly that string,
				// the control has no stored entry and is left as it is.
				cControlValue = (string)RT.__InternalSend(oIniFile, "GetString", new __Usual[] { cSectionName, (__Usual)cControlName, (__Usual)"?$?" });

				if (cControlValue != "?$?" && !RT.IsInstanceOfUsual(oControl, (string)new __Symbol("PUSHBUTTON")))
				{
					__Usual uValue = RT.IVarGet(oTarget, "Value");

					// The getter is chosen from the control's current Value type, and CHECKBOX is
					// tested first. A control whose value is not numeric, a date or a string gets
					// the raw string written to its CurrentText.
					if (RT.IsInstanceOfUsual(oControl, (string)new __Symbol("CHECKBOX")))
						RT.IVarPut(oTarget, "Value", RT.__InternalSend(oIniFile, "GetLogic", new __Usual[] { cSectionName, (__Usual)cControlName, (__Usual)false }));
					else if (RT.IsNumeric(uValue))
						RT.IVarPut(oTarget, "Value", RT.__InternalSend(oIniFile, "GetInt", new __Usual[] { cSectionName, (__Usual)cControlName, (__Usual)0 }));
					else if (RT.IsDate(uValue))
						RT.IVarPut(oTarget, "Value", RT.__InternalSend(oIniFile, "GetDate", new __Usual[] { cSectionName, (__Usual)cControlName, (__Usual)__VODate.NullDate() }));
					else if (RT.IsString(uValue))
						RT.IVarPut(oTarget, "Value", RT.__InternalSend(oIniFile, "GetString", new __Usual[] { cSectionName, (__Usual)cControlName, (__Usual)"" }));
					else
						RT.IVarPut(oTarget, "CurrentText", (__Usual)cControlValue);
				}
			}

			aControls = null;

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "oIniFile", "cSectionName", "lEmptyValues" })]
		public virtual __Usual SaveControlValuesToIni(params __Usual[] args)
		{
			__Usual oIniFile = default(__Usual);
			__Usual cSectionName = default(__Usual);
			__Usual lEmptyValues = default(__Usual);
			string cControlName = "";
			__Array aControls;
			uint dwControls;

			if (args != null && args.Length > 0)
			{
				oIniFile = args[0];
				if (args.Length > 1)
				{
					cSectionName = args[1];
					if (args.Length > 2)
						lEmptyValues = args[2];
				}
			}

			aControls = (__Array)__Usual.ToObject(GetControls());
			dwControls = RT.ALen(aControls);
			// Anything that is not a logical value, including NIL, means false, so empty values
			// are not written.
			if (!RT.IsLogic(lEmptyValues))
			{
				lEmptyValues = (__Usual)false;
			}

			for (uint i = 1; i <= dwControls; i++)
			{
				__Usual oControl = aControls.__GetElement((int)i - 1);
				object oTarget = __Usual.ToObject(oControl);

				cControlName = (string)RT.IVarGet(oTarget, "Name");
				__Usual uValue = RT.IVarGet(oTarget, "Value");

				// Push buttons are never saved. A control whose Value is empty is skipped unless
				// lEmptyValues is true.
				if (RT.IsInstanceOfUsual(oControl, (string)new __Symbol("PUSHBUTTON")))
					continue;
				else if (RT.Empty(uValue) && !(bool)lEmptyValues)
					continue;

				// The writer mirrors the reader in RestoreControlValuesFromIni: logic for
				// checkboxes, then int, date, string, and finally CurrentText. This lets a saved
				// section be read back with the same conversion for each control.
				if (RT.IsInstanceOfUsual(oControl, (string)new __Symbol("CHECKBOX")))
					RT.__InternalSend(oIniFile, "WriteLogic", new __Usual[] { cSectionName, (__Usual)cControlName, RT.IVarGet(oTarget, "Value") });
				else if (RT.IsNumeric(uValue))
					RT.__InternalSend(oIniFile, "WriteInt", new __Usual[] { cSectionName, (__Usual)cControlName, uValue });
				else if (RT.IsDate(uValue))
					RT.__InternalSend(oIniFile, "WriteDate", new __Usual[] { cSectionName, (__Usual)cControlName, uValue });
				else if (RT.IsString(uValue))
					RT.__InternalSend(oIniFile, "WriteString", new __Usual[] { cSectionName, (__Usual)cControlName, uValue });
				else
					RT.__InternalSend(oIniFile, "WriteString", new __Usual[] { cSectionName, (__Usual)cControlName, RT.IVarGet(oTarget, "CurrentText") });
			}

			aControls = null;

			return default(__Usual);
		}

		[ClipperCallingConvention(new string[] { "nKey", "bAction" })]
		public virtual __Usual SetKey(params __Usual[] args)
		{
			__Usual nKey = default(__Usual);
			__Usual bAction = default(__Usual);

			if (args != null && args.Length > 0)
			{
				nKey = args[0];
				if (args.Length > 1)
					bAction = args[1];
			}

			// Each call appends one two-element array of key and action; adding the same key again
			// gives a second entry. The whole array is returned.
			RT.AAdd(_aSetKey, (__Usual)new __Array(new __Usual[] { nKey, bAction }));

			return (__Usual)_aSetKey;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual ShowCentered(params __Usual[] args)
		{
			// Shows the dialog by passing 3 to Show.
			return this.Show((__Usual)3);
		}
	}
