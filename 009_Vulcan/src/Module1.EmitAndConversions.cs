/*
 * Static helpers for an IL code generator. They read overload-match, datatype and variable-symbol
 * records at fixed byte offsets, compare symbol names under the global case option, and pick
 * compact ILGenerator opcodes for integer constants, indirect loads and stores, and local stores.
 * Datatypes are handled as an int code read from the first four bytes of a CDatatype, and the
 * range, widening, load and store helpers all switch on that same code. Emitter,
 * constructor-builder and field-builder objects are recovered from native wrappers whose first
 * four bytes hold a GCHandle value. The remaining helpers turn parameter attribute data into
 * default values, wrap reflected parameters, inspect generic arguments and pair two type arrays
 * into a lookup.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Reports whether a matched overload needs argument conversions, reading only the match
    /// record. A nonzero byte at offset 5 forces true. With no per-argument entries, only the value
    /// 8 in the int at offset 0 gives true. Otherwise any argument code from 8 through 14 gives
    /// true. Example: entries {2, 9} return true at the second entry, and {2, 7} return false.
    /// </summary>
    internal static unsafe bool requiresConversion(OverloadMatchResult* a)
    {
        // The per-argument result vector sits 8 bytes into the match record, and every helper here
        // uses the same offset, so a layout change must be made in all of them.
        std.ArgResultVector* results = (std.ArgResultVector*)((byte*)a + 8);
        uint count = argResultsSize(results);
        // The flag byte is checked before the vector, so it decides the result even when the
        // vector is empty.
        if (*((byte*)a + 5) != 0)
        {
            return true;
        }
        if (count == 0u)
        {
            return *(int*)a == 8;
        }
        for (uint i = 0u; i < count; i++)
        {
            int num = *(int*)argResultAt(results, i);
            if (num >= 8 && num <= 14)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tests one entry of the argument vector. Codes 2 through 7 and 10 through 14 count as
    /// compatible; 0, 1, 8, 9 and anything outside those ranges do not. Codes 10 to 14 are
    /// therefore both compatible and conversion-requiring in requiresConversion, while 8 and 9
    /// require conversion without being compatible. This method does no range check of its own on
    /// argNum, so callers pass an index below the vector size, as anyArgCompatible does.
    /// </summary>
    internal static unsafe bool isArgCompatible(OverloadMatchResult* a, uint argNum)
    {
        int num = *(int*)argResultAt((std.ArgResultVector*)((byte*)a + 8), argNum);
        switch (num)
        {
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                {
                    return true;
                }
        }
        return false;
    }

    /// <summary>
    /// Returns true as soon as one argument entry is compatible; an empty vector gives false.
    /// </summary>
    internal static unsafe bool anyArgCompatible(OverloadMatchResult* a)
    {
        uint count = argResultsSize((std.ArgResultVector*)((byte*)a + 8));
        for (uint i = 0u; i < count; i++)
        {
            if (Module1.isArgCompatible(a, i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Prepares a match record for reuse. It zeroes every argument entry in place, keeping the
    /// vector's size, then the int at offset 0 and the byte at offset 4. The byte at offset 5,
    /// which requiresConversion checks first, is not touched here.
    /// </summary>
    internal static unsafe void resetMatchResult(OverloadMatchResult* a)
    {
        std.ArgResultVector* results = (std.ArgResultVector*)((byte*)a + 8);
        uint count = argResultsSize(results);
        for (uint i = 0u; i < count; i++)
        {
            *(int*)argResultRef(results, i) = 0;
        }
        *(int*)a = 0;
        *((sbyte*)a + 4) = 0;
    }

    /// <summary>
    /// Equality test for two NUL-terminated byte strings. When case-sensitive symbols are on in
    /// g_options, it walks both strings byte by byte and stops at the first difference or at a
    /// shared terminator; otherwise it defers to _stricmp. Only equality is returned, so the -1/1
    /// ordering computed on the way is discarded.
    /// </summary>
    internal static unsafe bool compareSymbolNames(sbyte* x, sbyte* y)
    {
        int c020;
        if (caseSensitiveSymbols(g_options))
        {
            int i = 0;
            while (true)
            {
                // A shorter string reaches its 0 while the other still has a byte, so the loop
                // stops there without reading past either terminator. Example: "ab" against "abc"
                // stops at index 2 with 0 < 'c'.
                sbyte b = x[i];
                sbyte b2 = y[i];
                if (b < b2)
                {
                    c020 = -1;
                    break;
                }
                if (b > b2)
                {
                    c020 = 1;
                    break;
                }
                if (b == 0)
                {
                    c020 = 0;
                    break;
                }
                i++;
            }
        }
        else
        {
            c020 = _stricmp(x, y);
        }
        return c020 == 0;
    }

    /// <summary>
    /// Counts base-type steps from t up to baseT: 0 for the same type, 1 for a direct subclass, 2
    /// for a grandchild. If baseT is not an ancestor, the walk runs to the top of the chain and
    /// returns the number of steps taken to reach null. Example: a class deriving straight from
    /// object, compared with an unrelated type, gives 2.
    /// </summary>
    internal static int inheritanceLevel(Type t, Type baseT)
    {
        Type type = t;
        int num = 0;
        if (t != baseT)
        {
            while (type != null)
            {
                type = type.BaseType;
                num++;
                if (type == baseT)
                {
                    break;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// isIntegerType accepts codes 1 through 9, and isUnsignedType below accepts the 5 through 9
    /// subset of that range.
    /// </summary>
    internal static unsafe bool isIntegerType(CDatatype* a)
    {
        int num = *(int*)a;
        return num >= 1 && num <= 9;
    }

    /// <summary>
    /// Compares only the leading type code, so records that differ in later fields still count as
    /// the same datatype.
    /// </summary>
    internal static unsafe bool sameDatatype(CDatatype* a, CDatatype* dt)
    {
        return *(int*)a == *(int*)dt;
    }

    /// <summary>
    /// These forwarders resolve the managed emitter through GetEmitter on every call and pass their
    /// arguments through unchanged.
    /// </summary>
    internal static unsafe void emitterInitTypes(CCodeEmitterWrapper* a, int phase)
    {
        GetEmitter(a).initTypes(phase);
    }

    internal static unsafe void emitterBoolOp(CCodeEmitterWrapper* a, int where)
    {
        GetEmitter(a).emitBoolOp(where);
    }

    internal static unsafe void emitterDup(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitDup();
    }

    internal static unsafe void emitterGetFParam(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitGetFParam();
    }

    internal static unsafe void emitterLocalAlloc(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitLocalAlloc();
    }

    internal static unsafe void emitterMemcpy(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitMemcpy();
    }

    internal static unsafe void emitterMemset(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitMemset();
    }

    internal static unsafe void emitterPcount(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitPcount();
    }

    internal static unsafe void emitterVectorLength(CCodeEmitterWrapper* a)
    {
        GetEmitter(a).emitVectorLength();
    }

    /// <summary>
    /// Reads the first four bytes of the wrapper as a GCHandle value and returns its target, so the
    /// handle value must fit in an int. GetConstructorBuilder and GetFieldBuilder use the same
    /// pattern.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CCodeEmitter GetEmitter(CCodeEmitterWrapper* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)value;
        return (CCodeEmitter)handle.Target;
    }

    /// <summary>
    /// The flag is a single byte at offset 76 of the variable symbol record, and any nonzero value
    /// counts as set.
    /// </summary>
    internal static unsafe bool isVarSymbolFlagged(CVarSymbol* a)
    {
        return *((byte*)a + 76) != 0;
    }

    /// <summary>
    /// Pushes a signed constant, then converts it to the target datatype code. Values from -1
    /// through 8 use the short opcodes whatever the code is. Other values take the smallest load
    /// that holds them, and the trailing switch narrows or widens the stack value. Example: v = 300
    /// with code 4 emits Ldc_I4 300 and then Conv_I8. v = 5000000000 with code 4 emits Ldc_I8 and
    /// skips Conv_I8.
    /// </summary>
    internal static unsafe void emitConstInt(ILGenerator ilg, long v, CDatatype* dt)
    {
        // This is set only when Ldc_I8 was emitted, so the code-4 branch below adds no second
        // 64-bit widening.
        bool flag = false;
        int typeNum = *(int*)dt;
        switch (v)
        {
            case -1L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_M1);
                    break;
                }
            case 0L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_0);
                    break;
                }
            case 1L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_1);
                    break;
                }
            case 2L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_2);
                    break;
                }
            case 3L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_3);
                    break;
                }
            case 4L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_4);
                    break;
                }
            case 5L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_5);
                    break;
                }
            case 6L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_6);
                    break;
                }
            case 7L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_7);
                    break;
                }
            case 8L:
                {
                    ilg.Emit(OpCodes.Ldc_I4_8);
                    break;
                }
            default:
                {
                    // Codes 1 and 5 keep only the low byte, and the Conv_I1 or Conv_U1 emitted
                    // later fixes the sign. Example: v = 200 with code 5 emits Ldc_I4_S with byte
                    // 200, which the runtime sign-extends to -56, and Conv_U1 turns it back into
                    // 200.
                    if (typeNum == 1 || typeNum == 5)
                    {
                        ilg.Emit(OpCodes.Ldc_I4_S, (byte)v);
                        break;
                    }
                    // Codes 2, 6, 3 and 8 mask the value to 16 or 32 bits, so it always fits a
                    // 32-bit load; other codes keep the full 64-bit value. Example: v = -2 with
                    // code 6 becomes 65534 and is loaded with Ldc_I4.
                    bool masked = true;
                    switch (typeNum)
                    {
                        case 2:
                        case 6:
                            {
                                v &= 65535L;
                                break;
                            }
                        case 3:
                        case 8:
                            {
                                v &= 4294967295L;
                                break;
                            }
                        default:
                            {
                                masked = false;
                                break;
                            }
                    }
                    // Values from -127 through 127 fit the sign-extended one-byte operand of
                    // Ldc_I4_S.
                    if (v >= -127L && v <= 127L)
                    {
                        ilg.Emit(OpCodes.Ldc_I4_S, (byte)v);
                    }
                    else if (masked || (v >= int.MinValue && v <= int.MaxValue))
                    {
                        // Masked values up to 4294967295 are cast to int, so the upper half wraps
                        // negative. Example: 4294967295 with code 8 loads as -1, and the Conv_U4
                        // that follows reads it as unsigned again.
                        ilg.Emit(OpCodes.Ldc_I4, (int)v);
                    }
                    else
                    {
                        ilg.Emit(OpCodes.Ldc_I8, v);
                        flag = true;
                    }
                    break;
                }
        }
        // Codes 1, 2, 5, 6 and 8 narrow to their width, 4 and 9 widen to 64 bits, and 17 and 18
        // convert to native int. Code 3 and every unlisted code leave the loaded value as it is.
        switch (typeNum)
        {
            case 1:
                {
                    ilg.Emit(OpCodes.Conv_I1);
                    break;
                }
            case 2:
                {
                    ilg.Emit(OpCodes.Conv_I2);
                    break;
                }
            case 4:
                {
                    if (!flag)
                    {
                        ilg.Emit(OpCodes.Conv_I8);
                    }
                    break;
                }
            case 5:
                {
                    ilg.Emit(OpCodes.Conv_U1);
                    break;
                }
            case 6:
                {
                    ilg.Emit(OpCodes.Conv_U2);
                    break;
                }
            case 8:
                {
                    ilg.Emit(OpCodes.Conv_U4);
                    break;
                }
            case 9:
                {
                    ilg.Emit(OpCodes.Conv_U8);
                    break;
                }
            case 17:
            case 18:
                {
                    ilg.Emit(OpCodes.Conv_I);
                    break;
                }
        }
    }

    /// <summary>
    /// Unsigned counterpart of emitConstInt. Values 0 through 8 use the short forms. Codes 1/5, 2/6
    /// and 3/8 mask the value to 8, 16 and 32 bits before loading, and every other code chooses a
    /// load by magnitude alone.
    /// </summary>
    internal static unsafe void emitConstUnsignedInt(ILGenerator ilg, ulong v, CDatatype* dt)
    {
        int typeNum = *(int*)dt;
        switch (v)
        {
            case 0uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_0);
                    break;
                }
            case 1uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_1);
                    break;
                }
            case 2uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_2);
                    break;
                }
            case 3uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_3);
                    break;
                }
            case 4uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_4);
                    break;
                }
            case 5uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_5);
                    break;
                }
            case 6uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_6);
                    break;
                }
            case 7uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_7);
                    break;
                }
            case 8uL:
                {
                    ilg.Emit(OpCodes.Ldc_I4_8);
                    break;
                }
            default:
                {
                    switch (typeNum)
                    {
                        case 1:
                        case 5:
                            {
                                // The masked byte goes through Ldc_I4_S, which sign-extends. With
                                // code 5, the Conv_U1 below restores the value, e.g. 255 loads as
                                // -1 and ends as 255. With code 1 no conversion follows, so 255
                                // stays -1.
                                v &= 255uL;
                                ilg.Emit(OpCodes.Ldc_I4_S, (byte)v);
                                break;
                            }
                        case 2:
                        case 6:
                            {
                                v &= 65535uL;
                                // Only values below 128 take the short form, because larger bytes
                                // would sign-extend to negatives.
                                if (v < 128uL)
                                {
                                    ilg.Emit(OpCodes.Ldc_I4_S, (byte)v);
                                    break;
                                }
                                ilg.Emit(OpCodes.Ldc_I4, (int)v);
                                break;
                            }
                        case 3:
                        case 8:
                            {
                                v &= 4294967295uL;
                                if (v < 128uL)
                                {
                                    ilg.Emit(OpCodes.Ldc_I4_S, (byte)v);
                                    break;
                                }
                                // A value above int.MaxValue wraps negative in the int cast.
                                // Example: 3000000000 with code 8 loads as -1294967296, and
                                // Conv_U4 reads that bit pattern back as 3000000000.
                                ilg.Emit(OpCodes.Ldc_I4, (int)v);
                                break;
                            }
                        default:
                            {
                                if (v < 128uL)
                                {
                                    ilg.Emit(OpCodes.Ldc_I4_S, (byte)v);
                                }
                                else if (v <= 4294967295uL)
                                {
                                    ilg.Emit(OpCodes.Ldc_I4, (int)v);
                                }
                                else
                                {
                                    // Values wider than 32 bits load through Ldc_I8 with the same
                                    // bit pattern reinterpreted as long.
                                    ilg.Emit(OpCodes.Ldc_I8, (long)v);
                                }
                                break;
                            }
                    }
                    break;
                }
        }
        // Only unsigned codes and code 4 get a conversion here, so other signed codes keep the raw
        // 32-bit load from the switch above.
        switch (typeNum)
        {
            case 4:
                {
                    ilg.Emit(OpCodes.Conv_U8);
                    break;
                }
            case 5:
                {
                    ilg.Emit(OpCodes.Conv_U1);
                    break;
                }
            case 6:
                {
                    ilg.Emit(OpCodes.Conv_U2);
                    break;
                }
            case 8:
                {
                    ilg.Emit(OpCodes.Conv_U4);
                    break;
                }
            case 9:
                {
                    ilg.Emit(OpCodes.Conv_U8);
                    break;
                }
        }
    }

    /// <summary>
    /// Chooses the ldind opcode for a datatype code. Signed and unsigned codes of the same width
    /// get distinct opcodes, so narrow loads extend correctly, while codes 4 and 9 share Ldind_I8.
    /// Codes with no entry use Ldobj when isValueTypeDatatype reports a value type, and Ldind_Ref
    /// otherwise.
    /// </summary>
    internal static unsafe void emitLoadIndirect(ILGenerator ilg, CDatatype* dt)
    {
        switch (*(int*)dt)
        {
            case 1:
                {
                    ilg.Emit(OpCodes.Ldind_I1);
                    return;
                }
            case 2:
                {
                    ilg.Emit(OpCodes.Ldind_I2);
                    return;
                }
            case 3:
                {
                    ilg.Emit(OpCodes.Ldind_I4);
                    return;
                }
            case 4:
            case 9:
                {
                    ilg.Emit(OpCodes.Ldind_I8);
                    return;
                }
            case 5:
                {
                    ilg.Emit(OpCodes.Ldind_U1);
                    return;
                }
            case 6:
                {
                    ilg.Emit(OpCodes.Ldind_U2);
                    return;
                }
            case 8:
                {
                    ilg.Emit(OpCodes.Ldind_U4);
                    return;
                }
            case 10:
                {
                    ilg.Emit(OpCodes.Ldind_R4);
                    return;
                }
            case 11:
                {
                    ilg.Emit(OpCodes.Ldind_R8);
                    return;
                }
        }
        if (isValueTypeDatatype(dt))
        {
            ilg.Emit(OpCodes.Ldobj, datatypeToType(dt));
            return;
        }
        ilg.Emit(OpCodes.Ldind_Ref);
    }

    /// <summary>
    /// Stores only need width, so signed and unsigned codes share opcodes. Code 12 is
    /// stored as a single byte.
    /// </summary>
    internal static unsafe void emitStoreIndirect(ILGenerator ilg, CDatatype* dt)
    {
        switch (*(int*)dt)
        {
            case 1:
            case 5:
            case 12:
                {
                    ilg.Emit(OpCodes.Stind_I1);
                    return;
                }
            case 2:
            case 6:
            case 7:
                {
                    ilg.Emit(OpCodes.Stind_I2);
                    return;
                }
            case 3:
            case 8:
                {
                    ilg.Emit(OpCodes.Stind_I4);
                    return;
                }
            case 4:
            case 9:
                {
                    ilg.Emit(OpCodes.Stind_I8);
                    return;
                }
            case 10:
                {
                    ilg.Emit(OpCodes.Stind_R4);
                    return;
                }
            case 11:
                {
                    ilg.Emit(OpCodes.Stind_R8);
                    return;
                }
        }
        // Codes without a fixed store opcode are mapped to a Type. Value types use Stobj with that
        // type, and anything else is stored as an object reference.
        if (datatypeToType(dt).IsValueType)
        {
            ilg.Emit(OpCodes.Stobj, datatypeToType(dt));
            return;
        }
        ilg.Emit(OpCodes.Stind_Ref);
    }

    /// <summary>
    /// Picks the shortest stloc form: dedicated opcodes for locals 0 through 3, Stloc_S with a byte
    /// operand up to 255, and the general Stloc beyond that. Example: index 200 emits Stloc_S 200,
    /// and index 300 emits Stloc.
    /// </summary>
    internal static void emitStoreLocal(ILGenerator ilg, int localIndex)
    {
        if (localIndex == 0)
        {
            ilg.Emit(OpCodes.Stloc_0);
            return;
        }
        if (localIndex == 1)
        {
            ilg.Emit(OpCodes.Stloc_1);
            return;
        }
        if (localIndex == 2)
        {
            ilg.Emit(OpCodes.Stloc_2);
            return;
        }
        if (localIndex == 3)
        {
            ilg.Emit(OpCodes.Stloc_3);
            return;
        }
        if (localIndex <= 255)
        {
            ilg.Emit(OpCodes.Stloc_S, (byte)localIndex);
            return;
        }
        ilg.Emit(OpCodes.Stloc, localIndex);
    }

    /// <summary>
    /// Same handle lookup as GetEmitter, cast to ConstructorBuilder. The cast throws
    /// InvalidCastException if the handle holds a different kind of object.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ConstructorBuilder GetConstructorBuilder(CCodeEmitter.ConstructorBuilderWrapper* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)value;
        return (ConstructorBuilder)handle.Target;
    }

    /// <summary>
    /// Same handle lookup, yielding a FieldBuilder.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe FieldBuilder GetFieldBuilder(CCodeEmitter.FieldBuilderWrapper* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)value;
        return (FieldBuilder)handle.Target;
    }

    /// <summary>
    /// Both slist iterator kinds are torn down through _Iterator_base12. The plain pointer casts
    /// make no offset adjustment, so they rely on that base starting at the iterator's first byte.
    /// </summary>
    internal static unsafe void destroyIterator(std.slist.iterator* a)
    {
        destroyIteratorBase((std._Iterator_base12*)a);
    }

    internal static unsafe void destroyConstIterator(std.slist.const_iterator* a)
    {
        destroyIteratorBase((std._Iterator_base12*)a);
    }

    internal static unsafe bool isUnsignedType(CDatatype* a)
    {
        int num = *(int*)a;
        return num >= 5 && num <= 9;
    }

    /// <summary>
    /// Decides which pairs of codes 20 through 26 are compatible. Code 20 pairs with 20, 21, 22,
    /// 24, 25 and 26. Code 23 pairs with nothing. Codes 21 and 22 are not compatible with each
    /// other. Checked pair by pair, the table is symmetric, so argument order does not change the
    /// answer.
    /// </summary>
    internal static bool compatibleNullTypes(int l, int r)
    {
        bool result = false;
        // Subtracting 20 turns the code into a case index from 0 through 6; anything outside that
        // range falls past the switch and keeps false.
        switch (l - 20)
        {
            case 0:
                {
                    result = r == 20 || r == 21 || r == 22 || r == 24 || r == 25 || r == 26;
                    break;
                }
            case 1:
                {
                    result = r == 20 || r == 21 || r == 24;
                    break;
                }
            case 2:
                {
                    result = r == 20 || r == 22 || r == 24;
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {
                    result = r == 20 || r == 21 || r == 22 || r == 24;
                    break;
                }
            case 5:
            case 6:
                {
                    result = r == 20 || r == 25 || r == 26;
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Finds the first custom attribute whose constructor is declared on the cached
    /// DefaultParameterValueAttribute type. Its constructor argument 0 is the raw value, and
    /// argument 1 is an int selector that chooses how that value is interpreted. A parameter
    /// without that attribute yields null. Selectors outside 0 through 5 return argument 0
    /// unchanged.
    /// </summary>
    internal static object getDefaultParameterValue(VParameterInfo param)
    {
        object result = null;
        List<VCustomAttributeData>.Enumerator enumerator = param.GetCustomAttributeData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            VCustomAttributeData current = enumerator.Current;
            if (current.Constructor.DeclaringType != CCodeEmitter.TypeCache().get(TCache.DefaultParameterValueAttribute))
            {
                continue;
            }
            VCustomAttributeTypedArgument vCustomAttributeTypedArgument = current.ConstructorArguments[0];
            result = vCustomAttributeTypedArgument.Value;
            VCustomAttributeTypedArgument vCustomAttributeTypedArgument2 = current.ConstructorArguments[1];
            switch ((int)vCustomAttributeTypedArgument2.Value)
            {
                case 0:
                    {
                        // With selector 0, a null raw value becomes a plain new object(), so the
                        // result is non-null, unlike the null returned when no attribute is found.
                        if (result == null)
                        {
                            result = new object();
                        }
                        break;
                    }
                case 1:
                    {
                        // Selector 1 ignores the stored value and returns Missing.Value.
                        result = Missing.Value;
                        break;
                    }
                case 2:
                    {
                        // Selectors 2 and 5 unbox argument 0 as a long, used as DateTime ticks for
                        // 2 and as a pointer-sized value for 5. A boxed value of any other type
                        // makes the unboxing cast throw.
                        VCustomAttributeTypedArgument vCustomAttributeTypedArgument3 = current.ConstructorArguments[0];
                        DateTime dateTime = new DateTime((long)vCustomAttributeTypedArgument3.Value);
                        result = dateTime;
                        break;
                    }
                case 3:
                    {
                        // Selectors 3 and 4 wrap the value in CCodeEmitter.Symbol or
                        // CCodeEmitter.PSZ. They use the parameterless constructor for null and
                        // the string constructor otherwise, and a non-string value makes the
                        // string cast throw.
                        if (result == null)
                        {
                            result = new CCodeEmitter.Symbol();
                        }
                        else
                        {
                            result = new CCodeEmitter.Symbol((string)result);
                        }
                        break;
                    }
                case 4:
                    {
                        if (result == null)
                        {
                            result = new CCodeEmitter.PSZ();
                        }
                        else
                        {
                            result = new CCodeEmitter.PSZ((string)result);
                        }
                        break;
                    }
                case 5:
                    {
                        VCustomAttributeTypedArgument vCustomAttributeTypedArgument4 = current.ConstructorArguments[0];
                        IntPtr intPtr = new IntPtr((long)vCustomAttributeTypedArgument4.Value);
                        result = intPtr;
                        break;
                    }
            }
            // Only the first matching attribute is used; the loop ends after it.
            break;
        }
        return result;
    }

    /// <summary>
    /// Renders each attribute's ToString text inside one pair of brackets, separated by single
    /// spaces. Example: two attributes A and B give "[A B]". An empty list gives an empty string,
    /// not "[]".
    /// </summary>
    internal static string formatAttributes(List<VCustomAttributeData> attrs)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        int count = attrs.Count;
        if (count > 0)
        {
            stringBuilder.Append("[");
            int num = 0;
            if (0 < count)
            {
                do
                {
                    if (num > 0)
                    {
                        stringBuilder.Append(" ");
                    }
                    stringBuilder.AppendFormat("{0}", attrs[num].ToString());
                    num++;
                }
                while (num < count);
            }
            stringBuilder.Append("]");
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Lists the pairs of datatype codes that count as widening. Code 1 widens to 2, 3 and 4; code
    /// 2 to 3 and 4; code 3 to 4; code 10 to 11. Codes 4, 7 and 9 widen to nothing, and neither do
    /// unlisted codes. A code is never widening to itself.
    /// </summary>
    internal static unsafe bool isWideningConversion(CDatatype* from, CDatatype* to)
    {
        bool result = false;
        int num = *(int*)to;
        switch (*(int*)from)
        {
            case 1:
                {
                    result = num == 2 || num == 3 || num == 4;
                    break;
                }
            case 2:
                {
                    result = num == 3 || num == 4;
                    break;
                }
            case 3:
                {
                    result = num == 4;
                    break;
                }
            case 4:
                {
                    break;
                }
            case 5:
                {
                    // The unsigned-range codes also widen into some signed codes: 5 reaches 2, 3
                    // and 4, 6 reaches 3 and 4, and 8 reaches only 4.
                    result = num == 6 || num == 8 || num == 9 || num == 2 || num == 3 || num == 4;
                    break;
                }
            case 6:
                {
                    result = num == 8 || num == 9 || num == 3 || num == 4;
                    break;
                }
            case 7:
                {
                    break;
                }
            case 8:
                {
                    result = num == 9 || num == 4;
                    break;
                }
            case 9:
                {
                    break;
                }
            case 10:
                {
                    result = num == 11;
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Checks whether a signed 64-bit value fits a datatype code. Codes 1 to 3 use signed bounds.
    /// Codes 5 to 8 cast v to ulong first, so any negative value fails; for example, -1 becomes
    /// 18446744073709551615 and is rejected for code 5. Codes 4, 9, 11 and 25 accept every value,
    /// and unlisted codes return false.
    /// </summary>
    internal static unsafe bool isSignedNumberInRange(long v, CDatatype* dt)
    {
        bool result;
        switch (*(int*)dt)
        {
            case 1:
                {
                    result = v >= -128L && v <= 127L;
                    break;
                }
            case 2:
                {
                    result = v >= -32768L && v <= 32767L;
                    break;
                }
            case 3:
                {
                    result = v >= int.MinValue && v <= int.MaxValue;
                    break;
                }
            case 4:
                {
                    result = true;
                    break;
                }
            case 5:
                {
                    result = (ulong)v <= 255uL;
                    break;
                }
            case 6:
                {
                    result = (ulong)v <= 65535uL;
                    break;
                }
            case 7:
                {
                    result = (ulong)v <= 65535uL;
                    break;
                }
            case 8:
                {
                    result = (ulong)v <= 4294967295uL;
                    break;
                }
            case 9:
                {
                    result = true;
                    break;
                }
            case 10:
                {
                    // A long converted to float stays far below float.MaxValue in magnitude, so
                    // code 10 accepts every value; precision lost in the conversion is not
                    // checked.
                    float num2 = v;
                    result = num2 >= -float.MaxValue && num2 <= float.MaxValue;
                    break;
                }
            case 11:
            case 25:
                {
                    result = true;
                    break;
                }
            default:
                {
                    result = false;
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Text after the last '$' wins when any '$' is present, e.g. "a$b$Name" gives "Name".
    /// Otherwise a leading "get_" or "set_" is removed, e.g. "get_Size" gives "Size". A name
    /// containing both gets only the '$' rule, and a trailing '$' yields an empty string.
    /// </summary>
    internal static string unmangleTypeName(string s)
    {
        int num = s.LastIndexOf('$');
        if (num > -1)
        {
            s.IndexOf('$');
            return s.Substring(num + 1);
        }
        if (s.IndexOf("get_") == 0 || s.IndexOf("set_") == 0)
        {
            return s.Substring(4);
        }
        return s;
    }

    /// <summary>
    /// Wraps each reflected parameter in a VParameterInfo, keeping the count and order of pi. For
    /// P/Invoke methods, a parameter carrying the cached ActualTypeAttribute is wrapped with the
    /// Type given as that attribute's first constructor argument. Every other parameter, including
    /// all parameters of non-P/Invoke methods, gets the plain wrapper.
    /// </summary>
    internal static VParameterInfo[] wrapParams(ParameterInfo[] pi, MethodBase mb)
    {
        int num = pi.Length;
        bool flag = (mb.Attributes & MethodAttributes.PinvokeImpl) != 0;
        CCodeEmitter.Emitter();
        Type type = CCodeEmitter.TypeCache().get(TCache.ActualTypeAttribute);
        VParameterInfo[] array = new VParameterInfo[num];
        for (int i = 0; i < num; i++)
        {
            bool flag2 = false;
            if (flag)
            {
                // CustomAttributeData reads attribute metadata without constructing the attribute,
                // and the first matching attribute ends the scan.
                using (IEnumerator<CustomAttributeData> enumerator = CustomAttributeData.GetCustomAttributes(pi[i]).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        CustomAttributeData current = enumerator.Current;
                        if (current.Constructor.DeclaringType == type)
                        {
                            CustomAttributeTypedArgument customAttributeTypedArgument = current.ConstructorArguments[0];
                            array[i] = new VParameterInfo(pi[i], (Type)customAttributeTypedArgument.Value);
                            flag2 = true;
                            break;
                        }
                    }
                }
                if (flag2)
                {
                    continue;
                }
            }
            array[i] = new VParameterInfo(pi[i]);
        }
        return array;
    }

    /// <summary>
    /// Reports whether a constructed generic type has a type argument that the current emitter's
    /// isLocalType accepts. It recurses into constructed generic arguments, so for
    /// List&lt;Dictionary&lt;int, X&gt;&gt; the check reaches X through the nested Dictionary. Open
    /// generic definitions and non-generic types return false without any check.
    /// </summary>
    internal static bool genHasLocalArguments(Type type)
    {
        if (type.IsGenericType && !type.IsGenericTypeDefinition)
        {
            Type[] genericArguments = type.GetGenericArguments();
            for (int num = 0; num < genericArguments.Length; num++)
            {
                Type type2 = genericArguments[num];
                if (CCodeEmitter.Emitter().isLocalType(type2))
                {
                    return true;
                }
                if (type2.IsGenericType && !type2.IsGenericTypeDefinition && Module1.genHasLocalArguments(type2))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Pairs typeFrom[i] with typeTo[i] by position. Because the indexer overwrites, a repeated
    /// source type keeps its last pairing, e.g. {A, A} to {X, Y} maps A to Y. typeTo must be at
    /// least as long as typeFrom or indexing throws, and extra typeTo entries are ignored. An empty
    /// typeFrom gives an empty dictionary.
    /// </summary>
    internal static Dictionary<Type, Type> getTypeConversionDictionary(Type[] typeFrom, Type[] typeTo)
    {
        int i = 0;
        Dictionary<Type, Type> dictionary = new Dictionary<Type, Type>();
        if (0 < typeFrom.Length)
        {
            do
            {
                dictionary[typeFrom[i]] = typeTo[i];
                i++;
            }
            while (i < typeFrom.Length);
        }
        return dictionary;
    }
}
