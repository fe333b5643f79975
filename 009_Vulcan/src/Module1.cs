/*
 * Declares, as static members of the partial class Module1, the native entry points that managed
 * code in this assembly calls. These include Win32 and C runtime functions, plus many routines
 * that take pointers to native structures from the std, antlr and compiler types. No method here
 * has a managed body. Each one is bound either by DllImport or by MethodImplOptions.Unmanaged, so
 * a call jumps straight into native code and passes its arguments exactly as the signature lays
 * them out. A group of fixed-address static fields at the top holds values whose storage native
 * code can point at directly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps a static field's storage at one address for the field's whole
	/// lifetime, so a native pointer taken to it stays valid across garbage collections. Every
	/// static field in this group carries the attribute for that reason, and removing it would let
	/// native code hold a pointer that the runtime no longer honours.
	/// </summary>
	[FixedAddressValueType]
	internal static Happens.Progress rb;

	[FixedAddressValueType]
	internal static Happens re;

	[FixedAddressValueType]
	internal static Happens rh;

	[FixedAddressValueType]
	internal static int bxd;

	/// <summary>
	/// Four fields share the Progress.State type: bxg, bxl, bxq and bxt. They are separate storage
	/// locations, so writing one never changes another, and each defaults to the enum's zero value
	/// until something assigns it.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State bxg;

	/// <summary>
	/// A managed bool field; native code that reads it through a pointer sees one byte, so a native
	/// side must not treat it as a four-byte BOOL.
	/// </summary>
	[FixedAddressValueType]
	internal static bool bxi;

	[FixedAddressValueType]
	internal static Progress.State bxl;

	[FixedAddressValueType]
	internal static int bxn;

	[FixedAddressValueType]
	internal static Progress.State bxq;

	[FixedAddressValueType]
	internal static Progress.State bxt;

	/// <summary>
	/// An unsigned count stored beside the two function-pointer fields below. Because it is uint,
	/// decrementing it from zero wraps to 4294967295 in an unchecked context instead of going
	/// negative, so any code that counts down must test for zero first.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// A pointer to a slot that holds an unmanaged function pointer taking no arguments and
	/// returning nothing. Paired with the end pointer below, two such pointers into one block can
	/// mark a run of slots, where end minus begin gives the slot count; for example, begin at slot
	/// 0 and end at slot 3 span three slots.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Has the same type as the begin pointer above, so subtracting one from the other is only
	/// meaningful when both point into the same allocation; mixing pointers from different blocks
	/// gives a meaningless count.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// An untyped native pointer. Any reader must cast it to the right pointer type before
	/// dereferencing, because void* cannot be dereferenced in C#.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* byl;

	[FixedAddressValueType]
	internal static int bym;

	/// <summary>
	/// Win32 DecodePointer reverses EncodePointer for the current process and returns the original
	/// pointer. The encoding depends on a per-process secret, so a value encoded in one process
	/// cannot be decoded in another. The reliability contract promises that the call succeeds
	/// without corrupting state, which allows it inside constrained execution regions.
	/// </summary>
	[DllImport("KERNEL32.dll")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* DecodePointer(void* Ptr);

	/// <summary>
	/// Win32 EncodePointer scrambles a pointer with a per-process secret, so a stored value read
	/// back raw is not a usable address until it passes through DecodePointer. The attributes
	/// appear in a different order than on DecodePointer, but attribute order has no effect, so
	/// both declarations behave the same.
	/// </summary>
	[DllImport("KERNEL32.dll")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public unsafe static extern void* EncodePointer(void* Ptr);

	/// <summary>
	/// Methods marked MethodImplOptions.Unmanaged have their bodies in native code linked into the
	/// same image. PreserveSig keeps the signature exactly as declared, so no HRESULT is turned
	/// into an exception. SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
	/// This dca takes a std.bc pointer and a byte-string pointer and returns a std.bc pointer of
	/// the same type as its first argument.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dca(std.bc* p0, sbyte* p1);

	/// <summary>
	/// This is the first of three dcb overloads; the others take (std.bc*, uint, std.bc*) and
	/// (std.bc*, uint, uint, sbyte). C# picks one by the argument types, so passing a std.bc* where
	/// a sbyte* was meant compiles and silently binds to a different native routine.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dcb(std.bc* p0, uint p1, sbyte* p2);

	/// <summary>
	/// Returns an unsigned result computed natively from one std.bc. Subtracting a larger result
	/// from a smaller one wraps to a huge value instead of going negative, so compare two results
	/// before subtracting them.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dcc(std.bc* p0);

	/// <summary>
	/// dcd, dce and dcf, and der further down, all share the shape (std.bc*, sbyte, uint) returning
	/// uint. A call compiles against any of them, so the name alone decides which native routine
	/// runs, and swapping names is never caught by the compiler.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dcd(std.bc* p0, sbyte p1, uint p2);

	/// <summary>
	/// dce also has an overload whose second parameter is sbyte* rather than sbyte. Passing a
	/// single character value selects this one, while passing a pointer selects the other.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dce(std.bc* p0, sbyte p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dcf(std.bc* p0, sbyte p1, uint p2);
	
	/// <summary>
	/// ThisCall passes p0 as the hidden object pointer of a native member function (in the ECX
	/// register on 32-bit x86), so p0 must point at a live std.cs. The bool is marshaled as one
	/// byte to match native bool rather than the four-byte Win32 BOOL default. SetLastError
	/// captures the native last-error code after the call, so Marshal.GetLastWin32Error can read
	/// it.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.cs* dcg(std.cs* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	/// <summary>
	/// dcg has four overloads, whose second parameters are bool, int, uint and short. An int
	/// literal such as 5 binds to this int form, a short variable binds to the short form, and a
	/// uint argument picks the uint form, so the static type of the argument chooses the native
	/// entry.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.cs* dcg(std.cs* p0, int p1);

	/// <summary>
	/// dch comes in a uint form and, further down, an int form, both ThisCall on a std.ct. A
	/// negative value can only reach the int form, and an argument written as 3u binds here.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.ct* dch(std.ct* p0, uint p1);

	/// <summary>
	/// The char* parameter is UTF-16, two bytes per element, matching native wchar_t on Windows.
	/// The marshaler passes it through unchanged, so the memory it points at must stay fixed for
	/// the duration of the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dci(std.cu* p0, char* p1, uint p2);

	/// <summary>
	/// Takes two std.cu pointers and two uint values and returns a std.cu pointer. The two uint
	/// values are passed in the declared order, so swapping them compiles but changes what the
	/// native side receives.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dcj(std.cu* p0, std.cu* p1, uint p2, uint p3);

	/// <summary>
	/// dck and dcl have identical parameter and return types, (std.be*, std.cv*) returning std.cv*,
	/// so only the name tells them apart at a call site.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cv* dck(std.be* p0, std.cv* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cv* dcl(std.be* p0, std.cv* p1);

	/// <summary>
	/// The trailing int is signed, so a negative value reaches native code unchanged. A caller that
	/// computes it from unsigned quantities must cast explicitly.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cw* dcm(std.cw* p0, std.cw* p1, int p2);

	/// <summary>
	/// dcn and dco differ by one extra std.bc* argument. Dropping that argument means calling dcn,
	/// not a default-argument form of dco, because externs declared this way have no default
	/// values.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cy* dcn(std.cx* p0, std.cy* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cy* dco(std.cx* p0, std.cy* p1, std.bc* p2);

	/// <summary>
	/// This one-argument dcp has a two-argument overload taking a second std.cp*. Both return
	/// std.cp*, so the number of arguments alone decides the native target.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cp* dcp(std.cp* p0);

	/// <summary>
	/// Takes a std.cp and a CDatatype pointer and returns nothing, so any outcome is visible only
	/// through the state reached by those two pointers.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dcq(std.cp* p0, CDatatype* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dcr(std.cp* p0);

	/// <summary>
	/// dcs and dct also have overloads taking std.ek* instead of std.dc*. Each returns the same
	/// pointer type as its second argument, so the result type follows whichever overload the
	/// argument selected.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.dc* dcs(std.cp* p0, std.dc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.dc* dct(std.cp* p0, std.dc* p1);

	/// <summary>
	/// Takes a std.dd and a std.bc and returns a uint; nothing on the managed side validates either
	/// pointer before the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dcu(std.dd* p0, std.bc* p1);

	/// <summary>
	/// The return value is marshaled as one byte, so only that byte decides true or false. Without
	/// the U1 attribute the marshaler would read a four-byte BOOL and could see garbage from the
	/// upper bytes.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dcv(std.cy* p0, std.cy* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.dg* dcw(std.df* p0);

	/// <summary>
	/// Returns a pointer to a slot that holds a CTypeSymbolBase pointer, so callers dereference
	/// once to get the symbol. There is no managed bounds check on the uint index, so it must be
	/// validated before the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CTypeSymbolBase** dcx(std.dh* p0, uint p1);

	/// <summary>
	/// dcy, dcz and dda all take a std.dp. dcz yields a uint and dda takes a uint and hands back a
	/// CVarSymbol** slot, again with no managed bounds check on that index.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dcy(std.dp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dcz(std.dp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CVarSymbol** dda(std.dp* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ddb(std.ds* p0);

	/// <summary>
	/// ddc returns a uint for a std.dz, and ddd takes the same std.dz together with a std.ea and a
	/// std.cu and returns the std.ea pointer type.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint ddc(std.dz* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ea* ddd(std.dz* p0, std.ea* p1, std.cu* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dde(std.ec* p0);

	/// <summary>
	/// The two int parameters are signed. Values computed as uint need an explicit cast, and
	/// negative values pass through unchanged.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cq* ddf(std.cq* p0, int p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ddg(std.cq* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* ddh(std.cq* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ddi(std.ed* p0);

	/// <summary>
	/// ddj, ddm, ddn, ddo, dqt and ddp all operate on a std.cd. ddm and ddo take a uint that the
	/// managed side never range-checks, and ddj, ddm, dqt and ddo exchange CDatatypeInfo** slots
	/// instead of plain pointers.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ddj(std.cd* p0, CDatatypeInfo** p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ef* ddk(std.cd* p0, std.ef* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ef* ddl(std.cd* p0, std.ef* p1);

	/// <summary>
	/// Takes the std.cd, a uint and a CDatatypeInfo** slot in that order; the slot is passed as a
	/// raw pointer, so it must stay valid until the call returns.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ddm(std.cd* p0, uint p1, CDatatypeInfo** p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint ddn(std.cd* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CDatatypeInfo** ddo(std.cd* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dqt(std.cd* p0, CDatatypeInfo** p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ddp(std.cd* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eg* ddq(std.cc* p0, std.eg* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eg* ddr(std.cc* p0, std.eg* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dds(std.cc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* ddt(std.eh* p0);

	/// <summary>
	/// ddu has a one-argument form and a three-argument form with a trailing int. Both return
	/// std.eh*, so the argument count alone picks the native routine.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eh* ddu(std.eh* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eh* ddu(std.eh* p0, std.eh* p1, int p2);

	/// <summary>
	/// ddv, ddy, deb, deg, dii and similar two-pointer functions returning one-byte bools all take
	/// two pointers of one type. Passing the same pointer twice is allowed by the signature, and
	/// what it returns then is decided natively.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ddv(std.eh* p0, std.eh* p1);

	/// <summary>
	/// ddw and ddx both take a std.ej. ddw returns a CDatatypeInfo** slot that callers dereference
	/// to reach the datatype info, while ddx returns a std.ej pointer.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CDatatypeInfo** ddw(std.ej* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ej* ddx(std.ej* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ddy(std.ej* p0, std.ej* p1);

	/// <summary>
	/// ddz returns a CDatatype pointer for a std.ek, and dea returns a std.ek pointer for the same
	/// input type.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CDatatype* ddz(std.ek* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ek* dea(std.ek* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool deb(std.ek* p0, std.ek* p1);

	/// <summary>
	/// dec, def, dob, dcm and ddu's three-argument form share the shape (T*, T*, int) returning T*.
	/// The int is passed through as signed, so a negative argument stays negative on the native
	/// side.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.el* dec(std.el* p0, std.el* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eo* ded(std.em* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eq* dee(std.ep* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ep* def(std.ep* p0, std.ep* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool deg(std.ep* p0, std.ep* p1);

	/// <summary>
	/// Takes a std.cs and a std.bc and returns the std.cs pointer type. That result type matches
	/// the first argument, so calls can be written one after another on the returned pointer.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cs* deh(std.cs* p0, std.bc* p1);

	/// <summary>
	/// dei has two overloads, taking either a sbyte* or a std.bc* as the second argument. Both
	/// return one-byte bools, and the argument's static type chooses which native comparison runs.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dei(std.bc* p0, sbyte* p1);

	/// <summary>
	/// dek has four overloads on std.ct, taking a std.cu*, a sbyte*, a char* or a single char. The
	/// char form is marshaled as two bytes, so a UTF-16 code unit arrives intact; a sbyte* argument
	/// selects the byte-string form.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ct* dej(std.ct* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ct* dek(std.ct* p0, sbyte* p1);

	/// <summary>
	/// The three del overloads differ only in whether the second and third arguments are std.bc* or
	/// sbyte*. There is no overload taking two sbyte* arguments, so passing two raw byte strings
	/// does not compile.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* del(std.bc* p0, sbyte* p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* del(std.bc* p0, std.bc* p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.el* dem(std.el* p0, std.cv* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool den(std.el* p0, std.cv* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* del(std.bc* p0, std.bc* p1, sbyte* p2);

	/// <summary>
	/// dqv has exactly the shape of del with three std.bc* arguments, so the name, not the
	/// signature, decides which native routine a call reaches.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dqv(std.bc* p0, std.bc* p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool deo(std.bc* p0, sbyte* p1);

	/// <summary>
	/// The void** parameter lets native code write a pointer back into a location the caller
	/// provides. That location must stay at a fixed address, for example a local or a pinned field,
	/// until the call returns.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ev* dep(std.ev* p0, std.ea* p1, void** p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cr* deq(std.cr* p0, std.eq* p1, void** p2);

	/// <summary>
	/// der has two overloads, taking either a sbyte or a sbyte* second argument, mirroring dce.
	/// Both return uint and take a trailing uint.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint der(std.bc* p0, sbyte p1, uint p2);

	/// <summary>
	/// des has a sbyte overload and a sbyte* overload on std.cs. A single byte value and a
	/// byte-string pointer therefore reach different native code.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cs* des(std.cs* p0, sbyte p1);

	/// <summary>
	/// det is the first of many functions that take only a CCompilerOptions pointer and return a
	/// one-byte bool. They read from whatever options object is passed, so calls on two different
	/// options objects are independent.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool det(CCompilerOptions* p0);

	/// <summary>
	/// deu, dev and dew each take an MDTypeInfo pointer and return a uint, an int and a one-byte
	/// bool respectively. The signed and unsigned results must not be mixed without a cast.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint deu(MDTypeInfo* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dev(MDTypeInfo* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dew(MDTypeInfo* p0);

	/// <summary>
	/// dex has a std.cu* overload and a char* overload for its second argument, both returning
	/// one-byte bools. Passing a UTF-16 pointer directly selects the char* form.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dex(std.cu* p0, std.cu* p1);

	/// <summary>
	/// The CRT _wcsicmp compares two null-terminated UTF-16 strings without regard to case and
	/// returns a negative, zero or positive int. For example, "abc" against "ABD" is negative,
	/// because c sorts before d once case is ignored. Cdecl matches the CRT's calling convention,
	/// where the caller cleans the stack.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _wcsicmp(char* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dey(std.cu* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern char* dez(std.cu* p0, uint p1);

	/// <summary>
	/// Takes a std.cu and a std.bc and returns the std.cu pointer type. WStdStringToStdString
	/// further down has the mirror-image parameter and return types.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* StdStringToWStdString(std.cu* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dei(std.bc* p0, std.bc* p1);

	/// <summary>
	/// The CRT _stricmp compares two null-terminated byte strings ignoring case, under the current
	/// locale, and returns a negative, zero or positive int. Zero means equal, so "Abc" and "aBC"
	/// give 0.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _stricmp(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Takes a std.bc pointer and an int and returns a std.bc pointer; the int is signed and passed
	/// through unchanged.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* getStringResourceA(std.bc* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dfa(std.be* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dfb(antlr.CommonAST* p0, CDatatype* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dfc(antlr.fx* p0);

    /// <summary>
    /// The CRT _strnicmp compares at most p2 bytes ignoring case, so "abcdef" against "ABCxyz" with
    /// p2 = 3 returns 0. With p2 = 0 it returns 0 without reading either string.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _strnicmp(sbyte*p0, sbyte* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void toLowerCase(std.bc* p0);

	/// <summary>
	/// Win32 DebugBreak raises a breakpoint exception in the calling process. If no debugger is
	/// attached, the exception goes through normal exception handling and, if left unhandled, ends
	/// the process.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void DebugBreak();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dcb(std.bc* p0, uint p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dfd(vIndent* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern vIndent* dfe(vIndent* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dff(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dfg(std.cw* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cw* dfh(std.fy* p0, std.cw* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dfi(std.cw* p0, std.cw* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.fy* dfj(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cw* dfk(std.fy* p0, std.cw* p1);

	/// <summary>
	/// anyErrors takes no arguments, so whatever it inspects lives on the native side. Its one-byte
	/// bool result must be re-read after any call that could change that state.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool anyErrors();

	/// <summary>
	/// dfl is a ThisCall on a std.er, so p0 serves as the native object pointer and must be valid.
	/// It returns nothing.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void dfl(std.er* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dfm(std.bc* p0, uint p1);

	/// <summary>
	/// This four-argument dcb inserts a second uint before a sbyte. A three-argument call with a
	/// sbyte last therefore never matches it, because no conversion adds the missing uint.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dcb(std.bc* p0, uint p1, uint p2, sbyte p3);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.cs* dcg(std.cs* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dfn(std.bc* p0, std.bc* p1);

	/// <summary>
	/// Takes a std.bc and a std.cu and returns the std.bc pointer type, the reverse of
	/// StdStringToWStdString's types.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* WStdStringToStdString(std.bc* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dfo(CCompilerOptions* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dfp(std.cu* p0);

	/// <summary>
	/// Win32 OutputDebugStringW sends a null-terminated UTF-16 string to an attached debugger. With
	/// no debugger or monitor listening, the call has no visible effect.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void OutputDebugStringW(char* p0);

	/// <summary>
	/// _voutIndentW and _voutIndent are the wide and byte variants over std.cu and std.bc; each
	/// returns the same pointer type it receives.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* _voutIndentW(std.cu* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dfq(std.cu* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dfr(std.cu* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dfs(std.cu* p0, uint p1);

	/// <summary>
	/// dft takes a std.cu, a UTF-16 pointer and a uint, and returns the std.cu pointer type. As
	/// with dci, the character memory must stay fixed while the call runs.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dft(std.cu* p0, char* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dfu(std.cu* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern char* dfv(std.cu* p0);

	/// <summary>
	/// Takes a UTF-16 pointer, an int, and pointers to a std.cf and a std.ce, and returns nothing.
	/// Any results can only come back through the two structure pointers.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void GetNamespacesAndTypes(char* p0, int p1, std.cf* p2, std.ce* p3);

	/// <summary>
	/// Win32 GetTickCount returns milliseconds since the system started as a 32-bit value, which
	/// wraps after about 49.7 days. Differences stay correct across the wrap when computed as end
	/// minus start in an unchecked context: start 4294967000 and end 200 give 496.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetTickCount();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.CommonAST* dfw(antlr.bb* p0);

	/// <summary>
	/// dfx has a std.bb* overload and an antlr.AST* overload for its second argument, both
	/// returning antlr.bb*. dgr further down is split the same way.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.bb* dfx(antlr.bb* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dfy(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dfz(std.bc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dca(std.bc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dga(std.bc* p0, std.bc* p1, uint p2, uint p3);

	/// <summary>
	/// dgb has a six-argument form taking int, short, int, short and a byte string, and a
	/// one-argument form. The shorts are 16-bit, so values above 32767 need a cast and wrap.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern SourcePos* dgb(SourcePos* p0, int p1, short p2, int p3, short p4, sbyte* p5);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern SourcePos* dgc(antlr.CommonAST* p0, SourcePos* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CDatatype* dgd(antlr.CommonAST* p0, CDatatype* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.CommonAST* dge(antlr.bb* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern SourcePos* dgb(SourcePos* p0);

	/// <summary>
	/// __RTtypeid is the runtime helper behind the C++ typeid operator on a polymorphic object. It
	/// returns a pointer to the object's type_info, using the object's virtual table.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* __RTtypeid(void* p0);

	/// <summary>
	/// dgf and djp share the signature (type_info*, type_info*) returning a one-byte bool, and both
	/// are ThisCall. The first type_info pointer therefore serves as the native object pointer.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dgf(type_info* p0, type_info* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.bb* dfx(antlr.bb* p0, antlr.AST* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dgg(std.gc* p0, std.bc* p1);

	/// <summary>
	/// Win32 OutputDebugStringA is the byte-string counterpart of OutputDebugStringW and expects a
	/// null-terminated string in the active code page.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void OutputDebugStringA(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* _voutIndent(std.bc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cs* des(std.cs* p0, sbyte* p1);

	/// <summary>
	/// dgh and dgi work on a std._Iostream_error_category, in the same way that doz and dpa pair on
	/// the generic category and dpb and dpc on the system category.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std._Iostream_error_category* dgh(std._Iostream_error_category* p0);

    /// <summary>
    /// _purecall is the C++ runtime handler that runs when a pure virtual function is called
    /// through an object whose class does not override it. Its default behaviour ends the program.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _purecall();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dgi(std._Iostream_error_category* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dgj(std.gc* p0);

	/// <summary>
	/// Takes a std.gc and two signed ints and returns the std.gc pointer type; both ints pass
	/// through unchanged.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.gc* dgk(std.gc* p0, int p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dgl(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dca(std.bc* p0, sbyte p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dgm(std.bc* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dgn(std.bc* p0, uint p1);

	/// <summary>
	/// Win32 WideCharToMultiByte converts UTF-16 to a byte encoding. In order, its arguments are
	/// code page, flags, source, source length (-1 means null-terminated, terminator included),
	/// destination, destination size (0 asks only for the needed size), default character and
	/// used-default flag. "hi" with length -1 and size 0 returns 3. It returns 0 on failure, and
	/// SetLastError keeps the error code readable.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dgo(std.bc* p0);

	/// <summary>
	/// dqw and dfm both take a std.bc and a uint and return a sbyte pointer. The uint is unsigned,
	/// so a negative int must be cast, which wraps it to a large value.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dqw(std.bc* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dgm(std.bc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dqz(std.bc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dfn(std.bc* p0);

	/// <summary>
	/// dgp is a Cdecl import taking an untyped pointer and returning nothing.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void dgp(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.AST* dgq(antlr.fx* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.bb* dgr(antlr.bb* p0, antlr.AST* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dgs(antlr.bb* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dgt(std.bc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dgu(std.bc* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dgu(std.bc* p0, uint p1, uint p2);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name. This binds the C++ global
    /// allocation function, whose uint size matches a 32-bit size_t. Memory from it must be
    /// returned through the delete declared below, not through a managed or other native free.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* @new(uint p0);

    /// <summary>
    /// The __Cxx functions here are MSVC runtime helpers for the C++ exception model. They take raw
    /// exception and frame pointers and must only be given values produced by that same runtime.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxQueryExceptionSize();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// _CxxThrowException raises a C++ exception: p0 is the thrown object and p1 describes its type
	/// for matching catch clauses. It does not return normally.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dfn(std.bc* p0, sbyte* p1);

	/// <summary>
	/// Binds the C++ global deallocation function. Per the C++ standard, passing a null pointer is
	/// a no-op, and each block from new must be released exactly once.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dgv(std.bc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dgw(std.bc* p0);

	/// <summary>
	/// dgx belongs to the set of one-byte bool queries on CCompilerOptions; the marshaling turns
	/// any nonzero byte into true.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dgx(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dgy(std.bc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dce(std.bc* p0, sbyte* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint der(std.bc* p0, sbyte* p1, uint p2);

	/// <summary>
	/// dqs is another ThisCall on std.ct taking a uint, with the same parameter types as the uint
	/// form of dch but a separate native target.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.ct* dqs(std.ct* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dgz(std.fy* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.be* dha(std.be* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhb(std.be* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bd* dhc(std.bd* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhd(std.bd* p0);

	/// <summary>
	/// dhe returns an antlr.bb pointer for a std.bd and a uint index, and djn returns a uint for
	/// the same std.bd. As with the other index parameters, nothing on the managed side
	/// range-checks the index.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.bb* dhe(std.bd* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cp* dcp(std.cp* p0, std.cp* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.dh* dhf(std.dh* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhg(std.dh* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dhh(std.dh* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhi(std.dh* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.dp* dhj(std.dp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ds* dhk(std.ds* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ca* dhl(std.ca* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhm(std.ha* p0);

	/// <summary>
	/// dhn, dqu, dho, dhp, dhq and dhr all operate on a std.cc. dhr takes a uint that the managed
	/// side never range-checks and returns a std.bc pointer.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cc* dhn(std.cc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dqu(std.cc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dho(std.cc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhp(std.cc* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dhq(std.cc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dhr(std.cc* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cf* dhs(std.cf* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dht(std.ec* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhv(std.dz* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cd* dhw(std.cd* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhx(std.cd* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cg* dhy(std.cg* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dhz(std.hb* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.hc* dia(std.hb* p0, std.hc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.hc* dib(std.hb* p0, std.hc* p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ch* dic(std.ch* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void did(std.hd* p0);

	/// <summary>
	/// die takes a std.he, a uint and an OverloadMatchResult pointer. dig returns an
	/// OverloadMatchResult pointer from a std.he and a uint index, and dmi returns a uint for a
	/// std.he.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.he* die(std.he* p0, uint p1, OverloadMatchResult* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dif(std.he* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern OverloadMatchResult* dig(std.he* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.hg* dih(std.hf* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dii(std.hf* p0, std.hf* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dij(std.ho* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dik(std.hp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dil(std.hq* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dim(std.hr* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ct* dek(std.ct* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ct* dek(std.ct* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ct* din(std.ct* p0, std.hu* p1);

	/// <summary>
	/// The char parameter is marshaled as two bytes (U2), so a single UTF-16 code unit passes
	/// unchanged. Without it, a char could be narrowed depending on the character set in effect.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.hv* dio(std.hv* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ct* dip(std.ct* p0, std.hv* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dex(std.cu* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.hw* diq(std.hw* p0, std.hw* p1);

    /// <summary>
    /// dir is a ThisCall on std._Container_base12, so p0 is the native object pointer and must
    /// refer to a live object.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void dir(std._Container_base12* p0);

	/// <summary>
	/// dis takes a double, div takes an antlr._Decimal by value, dkz a long and dme a ulong, all
	/// alongside an antlr.CommonAST. The value's static type picks the routine and its bit width.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dis(antlr.CommonAST* p0, double p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.fy* dit(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint diu(std.fy* p0);

	/// <summary>
	/// antlr._Decimal is passed by value, so its managed layout must match the native layout field
	/// for field, or native code reads shifted data.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void div(antlr.CommonAST* p0, antlr._Decimal p1);

	/// <summary>
	/// popWarnings, canPopWarnings and pushWarnings take no arguments, so any state they act on is
	/// held natively rather than passed in. canPopWarnings returns a one-byte bool.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal static extern void popWarnings();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool canPopWarnings();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal static extern void pushWarnings();

    /// <summary>
    /// The CRT atoi parses leading whitespace, an optional sign and decimal digits, then stops at
    /// the first other character. "42abc" gives 42, and "abc" gives 0, which cannot be told apart
    /// from a real zero.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int atoi(sbyte* p0);

	/// <summary>
	/// SourcePos is passed here by value, unlike the SourcePos* parameters elsewhere, so its
	/// managed layout must match the native struct exactly. The two ints follow it as separate
	/// signed arguments.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal static extern void setWarning(SourcePos p0, int p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void diw(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dix(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void diy(CCompilerOptions* p0);

	/// <summary>
	/// diz, dja, djb, djc, djd, dje and djf each come in two forms: one taking CCompilerOptions*
	/// plus an int and returning nothing, and one taking only CCompilerOptions* and returning a
	/// one-byte bool. Leaving out the int therefore calls the other form.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void diz(CCompilerOptions* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dja(CCompilerOptions* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djb(CCompilerOptions* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djc(CCompilerOptions* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djd(CCompilerOptions* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dje(CCompilerOptions* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djf(CCompilerOptions* p0, int p1);

	/// <summary>
	/// Takes a std.bc and a byte string and returns a one-byte bool, so its result can be used
	/// directly as a C# bool without extra conversion.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool strEqNc(std.bc* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djg(antlr.CommonAST* p0);

	/// <summary>
	/// djh has four overloads on antlr.fx. Two take an int and a std.bc*, one of those adding a
	/// CDatatype*, and a fourth takes an antlr.bb*, so the argument list alone selects the native
	/// routine.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* djh(antlr.fx* p0, int p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* djh(antlr.fx* p0, int p1, std.bc* p2, CDatatype* p3);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern double dji(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool diz(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* unmangleTypeName(std.bc* p0, std.bc* p1);

	/// <summary>
	/// djj and drb share the signature (std.hw*, uint) returning an ArgMatchResults pointer. djl
	/// returns a uint for the same std.hw, and djm writes with a uint and an ArgMatchResults
	/// pointer.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern OverloadMatchResult.ArgMatchResults* djj(std.hw* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.hw* diq(std.hw* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djk(std.hw* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint djl(std.hw* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djm(std.hw* p0, uint p1, OverloadMatchResult.ArgMatchResults* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern OverloadMatchResult.ArgMatchResults* drb(std.hw* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint djn(std.bd* p0);

	/// <summary>
	/// Takes an antlr.bb and a std.bd and returns a signed int, so negative results are possible on
	/// the native side and pass through unchanged.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int createArgsArray(antlr.bb* p0, std.bd* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djo(antlr.CommonAST* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djp(type_info* p0, type_info* p1);

	/// <summary>
	/// Takes two byte strings and returns a one-byte bool; both pointers must stay valid and fixed
	/// in memory for the duration of the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool strIsEqCs(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djq(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int djr(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool anyUnknownArgTypes(antlr.bb* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djd(CCompilerOptions* p0);

	/// <summary>
	/// getMemberPart and getClassPart share the parameter types (std.bc*, std.bc*) returning
	/// std.bc*. Swapping them compiles without complaint and runs the other routine.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* getMemberPart(std.bc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* getClassPart(std.bc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djs(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djt(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dju(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djv(antlr.CommonAST* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djw(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void djx(antlr.CommonAST* p0, ConversionType p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djy(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int djz(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dka(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dkb(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkc(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkd(antlr.CommonAST* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dke(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* djh(antlr.fx* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dkf(antlr.CommonAST* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkg(antlr.CommonAST* p0, sbyte p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.CommonAST* dkh(antlr.CommonAST* p0, int p1, std.bc* p2);

	/// <summary>
	/// dki, dkj, dkl and dns take a CMethodSymbolBase first. dkl and dns also take a bool marshaled
	/// as one byte, matching native bool.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dki(CMethodSymbolBase* p0, std.bc* p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dkj(CMethodSymbolBase* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkk(antlr.CommonAST* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CVarSymbol* dkl(CMethodSymbolBase* p0, std.bc* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// The CRT _itoa writes p0 in radix p2 into buffer p1 and returns p1. For example, 255 in radix
    /// 16 gives "ff", using lowercase digits. The buffer must hold up to 33 bytes for radix 2, and
    /// 12 bytes for "-2147483648" in radix 10.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* _itoa(int p0, sbyte* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkg(antlr.CommonAST* p0, std.bc* p1);

	/// <summary>
	/// _tcschr takes the character to find as a uint, with a byte-string haystack. It is declared
	/// as unmanaged-implemented rather than as a DllImport.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* _tcschr(sbyte* p0, uint p1);

	/// <summary>
	/// Win32 GetSystemDirectoryA copies the directory path into p0 and returns its length without
	/// the terminator. If p1 is too small, it returns the size needed including the terminator, so
	/// a result of p1 or more means the buffer was too short. It returns 0 on failure.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint GetSystemDirectoryA(sbyte* p0, uint p1);

	/// <summary>
	/// GetWindowsDirectoryA follows the same return rules as GetSystemDirectoryA: length without
	/// the terminator on success, the needed size when the buffer is too small, and 0 on failure.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint GetWindowsDirectoryA(sbyte* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dkm(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dkn(CMemberSymbolBase* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dko(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dkp(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkq(antlr.CommonAST* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkr(CSymbolTable* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dks(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dkt(CCompilerOptions* p0);

	/// <summary>
	/// Returns a byte string for an int and writes a flag through p1. A bool* in C# points to a
	/// single byte, which matches native bool, so no marshaling attribute is needed here.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* operatorNameFromTokenType(int p0, bool* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* dku(antlr.fx* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* dkv(antlr.fx* p0, antlr.fx* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.AST* dkw(antlr.fx* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkx(antlr.CommonAST* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dky(antlr.CommonAST* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* dkv(antlr.fx* p0, antlr.AST* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkz(antlr.CommonAST* p0, long p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djf(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern long dla(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlb(antlr.CommonAST* p0);

    /// <summary>
    /// dlc is a Cdecl import taking a std.hu and a 64-bit long and returning the std.hu pointer
    /// type; the long keeps its full 64 bits.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.hu* dlc(std.hu* p0, long p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.bb* dgr(antlr.bb* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* dld(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dle(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dlf(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dlg(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlh(std.bc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dqx(std.bc* p0, std.bc* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.ct* dch(std.ct* p0, int p1);

	/// <summary>
	/// dli, dlj, drc and dlk operate on a std.ca; dli and drc take an int pointer, and dlj returns
	/// one, so those int locations must stay fixed in memory.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dli(std.ca* p0, int* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int* dlj(std.ca* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void drc(std.ca* p0, int* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dlk(std.ca* p0);

	/// <summary>
	/// dll and dlm work on std._Iterator_base12; dll takes two such pointers and returns the same
	/// type.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std._Iterator_base12* dll(std._Iterator_base12* p0, std._Iterator_base12* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dlm(std._Iterator_base12* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dln(antlr.bb* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlo(antlr.bb* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlp(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djb(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlq(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dje(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool djc(CCompilerOptions* p0);

	/// <summary>
	/// dlr returns a ConversionType enum by value, djx takes one, and convTypeString returns a byte
	/// string for one. The enum's underlying size must match on both sides.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern ConversionType dlr(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr._Decimal* dls(antlr.CommonAST* p0, antlr._Decimal* p1);

	/// <summary>
	/// dlt returns a ulong, dla a long and dji a double from an antlr.CommonAST. The wide integer
	/// results keep 64 bits, unlike the int results elsewhere.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern ulong dlt(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlu(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlv(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dlw(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dlx(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dly(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dlz(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int dma(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmb(std.it* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.it* dmc(std.it* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmd(antlr.CommonAST* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dme(antlr.CommonAST* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmf(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmg(antlr.CommonAST* p0);

	/// <summary>
	/// The CRT _gcvt_s writes p2 with p3 significant digits into buffer p0 of size p1 and returns 0
	/// on success; 3.14159 with 3 digits gives "3.14". It returns an error code such as ERANGE when
	/// the buffer is too small.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _gcvt_s(sbyte* p0, uint p1, double p2, int p3);

	/// <summary>
	/// The CRT _i64toa_s writes a 64-bit value in radix p3 into a buffer of size p2 and returns 0
	/// on success. -12 in radix 10 needs 4 bytes ("-12" plus the terminator); a smaller buffer
	/// makes it return an error.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _i64toa_s(long p0, sbyte* p1, uint p2, int p3);

	/// <summary>
	/// The CRT _chgsign returns its argument with the sign bit flipped, so 0.0 becomes -0.0 and NaN
	/// values also change sign, which plain negation might not guarantee on every compiler.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern double _chgsign(double p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmh(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dmi(std.he* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.iy* dmj(std.iy* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmk(std.iy* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int* dml(int* p0, int* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmm(antlr.CommonAST* p0);

	/// <summary>
	/// Returns the PlatformTarget enum nested in CCompilerOptions by value, read from the options
	/// object passed in.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CCompilerOptions.PlatformTarget dmn(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmo(CCompilerOptions* p0);

	/// <summary>
	/// Takes a std.bc and returns a one-byte bool.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsASCIIString(std.bc* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmp(antlr.CommonAST* p0);

	/// <summary>
	/// _tcsstr, _tcscmp and _tcsicmp are declared as unmanaged-implemented rather than as
	/// DllImport, so they bind to native code in the image, not to a CRT export by name.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* _tcsstr(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dja(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmq(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* convTypeString(ConversionType p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dmr(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.BitSet* dms(antlr.BitSet* p0, antlr.BitSet* p1);

	/// <summary>
	/// dmt, dmu, dmv and dmw work on the macro lexer and tree-parser types. dmv and dmw each take a
	/// CCodeEmitterWrapper pointer as their second argument, and dmu takes a one-byte bool.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern VMacroLexer* dmt(VMacroLexer* p0, std.gj* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmu(VMacroLexer* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmv(VMacroTreeParser2* p0, CCodeEmitterWrapper* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dmw(VMacroTreeParserCodeGen* p0, CCodeEmitterWrapper* p1);

	/// <summary>
	/// dmx and dmy are ThisCall functions taking a std.ee by value, so the managed struct layout
	/// must match the native one exactly for the value to arrive intact.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.cs* dmx(std.cs* p0, std.ee p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.gj* dmy(std.gj* p0, std.ee p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dmz(std.cu* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dra(std.fy* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.ie* dna(antlr.ie* p0, antlr.ie* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dqy(std.gc* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnb(std.jf* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnc(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnd(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CCompilerOptions* dne(CCompilerOptions* p0);

	/// <summary>
	/// dmz and dfq each have two overloads. dmz takes either a char* or a std.cu* second argument,
	/// and dfq has a one-argument form and a two-argument form taking a std.cu*; every form returns
	/// std.cu*.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dmz(std.cu* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cu* dfq(std.cu* p0, std.cu* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnf(std.fy* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.fy* dng(CCompilerOptions* p0, std.fy* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnh(VMacroParser* p0);

	/// <summary>
	/// clearErrors takes no arguments, so the state it acts on is held natively. Calls to anyErrors
	/// made after it run against whatever state clearErrors leaves.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal static extern void clearErrors();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dni(std.fy* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnj(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnk(CCompilerOptions* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnl(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnm(VMacroParser* p0, antlr.ASTFactory* p1);

	/// <summary>
	/// dno takes a VMacroParser and an antlr.TokenStream and returns the parser pointer; dnm takes
	/// the same parser with an antlr.ASTFactory.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern VMacroParser* dno(VMacroParser* p0, antlr.TokenStream* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ee* dnp(std.ee* p0, long p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnq(antlr.ie* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnr(antlr.BitSet* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dns(CMethodSymbolBase* p0, antlr.bb* p1, std.bc* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.jx* dnt(std.dp* p0, std.jx* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.jx* dnu(std.dp* p0, std.jx* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dnv(std.dp* p0, CVarSymbol** p1);

	/// <summary>
	/// dnw takes a std.jv by value between two pointers, so the struct is copied onto the native
	/// stack, and changes the callee makes to it do not reach the caller's copy.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.jx* dnw(std.dp* p0, std.jx* p1, std.jv p2, CVarSymbol** p3);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CVarSymbol** dnx(std.jv* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.jv* dny(std.jv* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dnz(std.jv* p0, std.jv* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CVarSymbol** doa(std.jx* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.jx* dob(std.jx* p0, std.jx* p1, int p2);

	/// <summary>
	/// Visibility is passed by value as an enum, while CVisibility travels by pointer; dod then
	/// returns a byte string for a CVisibility.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern CVisibility* doc(CVisibility* p0, Visibility p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dod(CVisibility* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool doe(CCompilerOptions* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dof(SourcePos* p0, std.bc* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dog(antlr.CommonAST* p0);

	/// <summary>
	/// This short overload of dcg accepts 16-bit values. A short or byte argument binds here,
	/// because those types prefer short over int or uint in overload resolution.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.cs* dcg(std.cs* p0, short p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal static extern int doh();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool doi(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void doj(std.bc* p0, sbyte p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern char* dok(std.fv* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dol(std.fv* p0, std.fv* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.fv* dom(std.fv* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void don(antlr.CommonAST* p0);

	/// <summary>
	/// The CRT strtoul parses an unsigned number in base p2, and base 0 detects 0x and 0 prefixes,
	/// so "0x1F" gives 31 with the end pointer just past F. On overflow it returns 4294967295 and
	/// sets errno to ERANGE.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint strtoul(sbyte* p0, sbyte** p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.fw* doo(std.cu* p0, std.fw* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.fw* dop(std.cu* p0, std.fw* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void doq(std.cu* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dor(antlr.CommonAST* p0);

    /// <summary>
    /// The CRT _errno returns a pointer to the calling thread's errno. Setting it to 0 before a
    /// strto call and checking it afterwards is the way to tell overflow from a genuine maximum
    /// value.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int* _errno();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern sbyte* dos(std.gp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dot(std.gp* p0, std.gp* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.gp* dou(std.gp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.gp* dov(std.bc* p0, std.gp* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.gp* dow(std.bc* p0, std.gp* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dox(CCompilerOptions* p0);

	/// <summary>
	/// The CRT strtod parses a double and sets the end pointer to the first byte it did not use, so
	/// "1.5e3x" gives 1500 with the end at x. It returns plus or minus HUGE_VAL and sets errno to
	/// ERANGE on overflow.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern double strtod(sbyte* p0, sbyte** p1);

	/// <summary>
	/// The CRT _strtoi64 parses a signed 64-bit integer in base p2. Out-of-range input such as
	/// "-9223372036854775809" clamps to the minimum value and sets errno to ERANGE.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern long _strtoi64(sbyte* p0, sbyte** p1, int p2);

	/// <summary>
	/// The CRT _strtoui64 is the unsigned 64-bit form. It clamps overflow to 18446744073709551615
	/// and sets ERANGE, using the same end-pointer rules as strtoul.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ulong _strtoui64(sbyte* p0, sbyte** p1, int p2);

	/// <summary>
	/// The CRT tolower needs an argument that is EOF or fits in an unsigned char. A sbyte holding a
	/// high byte, such as -23, must first be widened through byte to 233, because a negative value
	/// other than EOF is undefined behaviour.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int tolower(int p0);

	/// <summary>
	/// doy is a ThisCall on std.locale.id taking a uint, so p0 is the native object pointer.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern std.locale.id* doy(std.locale.id* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std._Generic_error_category* doz(std._Generic_error_category* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dpa(std._Generic_error_category* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std._System_error_category* dpb(std._System_error_category* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dpc(std._System_error_category* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.eo* dpd(std.be* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.kd* dpe(std.cx* p0, std.kd* p1, std.bc* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ek* dcs(std.cp* p0, std.ek* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ek* dct(std.cp* p0, std.ek* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern uint dpf(std.cp* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.cy* dpg(std.cy* p0, std.cy* p1, int p2);

	/// <summary>
	/// dph takes a std.ke, a std.kd and a void** slot and returns the std.ke pointer type; the slot
	/// must stay fixed while native code writes through it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.ke* dph(std.ke* p0, std.kd* p1, void** p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int _tcscmp(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.ie* dna(antlr.ie* p0, antlr.Token* p1);

	/// <summary>
	/// dms has two overloads on antlr.BitSet: one takes another BitSet pointer, the other a uint
	/// array pointer and a uint. The array must stay pinned for the length of the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.BitSet* dms(antlr.BitSet* p0, uint* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.ASTArray* dpi(antlr.ASTArray* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.ASTArray* dpj(antlr.ASTArray* p0, antlr.fx* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dpk(antlr.RecognitionException* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.TreeParser* dpl(antlr.TreeParser* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dpm(antlr.TreeParser* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.RecognitionException* dpn(antlr.RecognitionException* p0, antlr.RecognitionException* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dpo(antlr.NoViableAltException* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dpp(antlr.je.Ref* p0);

	/// <summary>
	/// dpq has a four-argument form with a std.bc* and a three-argument form without it, both on
	/// antlr.ASTFactory. Leaving out the std.bc argument selects the shorter form, not a default
	/// value.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* dpq(antlr.ASTFactory* p0, antlr.fx* p1, int p2, std.bc* p3);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* dpq(antlr.ASTFactory* p0, antlr.fx* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.fx* dpr(antlr.ASTFactory* p0, antlr.fx* p1, antlr.ASTArray* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern std.bc* dfn(std.bc* p0, sbyte* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern int _tcsicmp(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dps(antlr.CommonAST* p0, antlr.bb* p1, antlr.bb* p2);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void dkd(antlr.CommonAST* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.NoViableAltException* cpl(antlr.NoViableAltException* p0, antlr.fx* p1);

    /// <summary>
    /// The CRT toupper has the same argument rule as tolower: pass EOF or a value from 0 to 255,
    /// widening signed bytes through byte first.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int toupper(int p0);

	/// <summary>
	/// dpt takes an antlr.BitSet and a uint and returns a one-byte bool. The uint is unsigned, so
	/// negative int indexes must be cast, and a cast -1 becomes 4294967295.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dpt(antlr.BitSet* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern antlr.MismatchedTokenException* dpu(antlr.MismatchedTokenException* p0);

	/// <summary>
	/// dpv, dpx, dpy, dln and dlo all compare two antlr.bb pointers and return one-byte bools. dpw
	/// takes a single antlr.bb and also returns a one-byte bool.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dpv(antlr.bb* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dpw(antlr.bb* p0);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dpx(antlr.bb* p0, antlr.bb* p1);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dpy(antlr.bb* p0, antlr.bb* p1);

	/// <summary>
	/// Takes no arguments and returns an untyped pointer.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// The CRT _amsg_exit reports the numbered runtime error and ends the process, so code after a
    /// call to it never runs.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _amsg_exit(int p0);

	/// <summary>
	/// __security_init_cookie sets up the stack-buffer-overrun cookie that compiler-inserted checks
	/// compare against. It has to run before any protected function is entered, or the check on
	/// return sees a different cookie and fails.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[MethodImpl(MethodImplOptions.Unmanaged
		| MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Win32 Sleep suspends the calling thread for at least p0 milliseconds. A value of 0 gives up
	/// the rest of the time slice to other ready threads, and 0xFFFFFFFF waits forever.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

    /// <summary>
    /// The CRT _cexit runs registered exit callbacks and flushes streams but leaves the process
    /// running. Calling it twice can run cleanup work that has already finished.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

    /// <summary>
    /// __FrameUnwindFilter is a C++ runtime filter that receives the exception pointers during
    /// unwinding and returns an int filter decision.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// std::terminate calls the current terminate handler, which by default ends the process
    /// abnormally; control never returns to the caller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();
}
