/*
 * Bridges native compiler structures and managed reflection: symbol and datatype records are raw
 * memory read at fixed byte offsets, and a datatype is identified by the int in its first four
 * bytes, which getTypeRecord turns into a CDatatypeInfo record from the emitter's m_typesinfo.
 * Many type queries go through the Type handle stored at offset 48 of that record, while delegate
 * members and the category at offset 120 are filled in by helper calls the first time their slot
 * is found empty. Managed objects stay reachable from native memory through GCHandles whose values
 * live in the first int of small holder structs: AllocHandle creates an empty handle,
 * SetHandleTarget fills it, the getters read it back, and FreeHandle releases it and zeroes the
 * holder, so that order must be kept. Name comparisons and the shorter GetEvent overload ignore
 * case unless dgx(g_options) returns true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    internal static unsafe sbyte* GetTypeSymbolName(CTypeSymbolBase* symbol)
    {
        // The name string object sits 24 bytes into the type symbol; dgw turns it into the char
        // pointer that is returned.
        return dgw((std.bc*)((nint)symbol + 24));
    }

    internal static unsafe CClassSymbol* GetFirstClassSymbol(CSymbolTable* symbolTable)
    {
        // Asks dcx for the slot at index 0 of the table and reads the class symbol pointer stored
        // in that slot.
        return *(CClassSymbol**)dcx((std.dh*)symbolTable, 0u);
    }

    internal static unsafe sbyte* GetMemberSymbolName(CMemberSymbolBase* symbol)
    {
        // Member symbols keep their name string object at offset 28, not 24 as type symbols do.
        return dgw((std.bc*)((nint)symbol + 28));
    }

    internal static unsafe VMemberInfo GetMethodSymbolInfo(CMethodSymbol* method)
    {
        // The method symbol holds a GCHandle holder at offset 224; its target is returned as a
        // VMemberInfo.
        return GetMethodFromHandle((dw*)((nint)method + 224));
    }

    internal static unsafe sbyte* GetMethodSymbolBaseName(CMethodSymbol* method)
    {
        int prefixLength;
        // If either byte at offset 290 or 289 is nonzero, the first four characters of the name
        // are skipped; only when both are zero is the full name returned.
        if (*(byte*)((nint)method + 290) == 0 && *(byte*)((nint)method + 289) == 0)
        {
            prefixLength = 0;
        }
        else
        {
            prefixLength = 4;
        }
        // The result points into the same buffer as the stored name, so it is valid only while
        // that name object lives; for a 7-character name with the prefix skipped, it points at the
        // fifth character.
        return (sbyte*)((nint)dgw((std.bc*)((nint)method + 28)) + prefixLength);
    }

    /// <summary>
    /// Zeroes the lazily filled fields of a type record. Clearing offset 120 makes IsCategoryThree
    /// call bzw again, and clearing the byte at 116 sends GetMethod and GetEvent down their
    /// reflection path until it is set again.
    /// </summary>
    internal static unsafe void ResetDatatypeInfo(CDatatypeInfo* info)
    {
        *(int*)((nint)info + 68) = 0;
        *(int*)((nint)info + 124) = 0;
        *(int*)((nint)info + 112) = 0;
        *(sbyte*)((nint)info + 108) = 0;
        *(sbyte*)((nint)info + 117) = 0;
        *(sbyte*)((nint)info + 116) = 0;
        *(int*)((nint)info + 120) = 0;
    }

    internal static unsafe void DestroyNestedContainer(std.cq* owner)
    {
        // The container is embedded at offset 104 of the owner rather than pointed to, so it is
        // cleaned in place: ddg runs first, then dfl on the same address.
        std.cq* container = (std.cq*)((nint)owner + 104);
        ddg(container);
        dfl((std.er*)container);
    }

    internal static string ParseValue(string Name, string NameValuePairs)
    {
        // Commas, spaces and equals signs all split tokens, so "a=1, b=2" gives the tokens "a",
        // "1", "", "b", "2", where the empty token comes from the comma followed by a space.
        char[] separators = new char[] { ',', ' ', '=' };
        string[] tokens = NameValuePairs.Split(separators);
        // With a null Name the flag starts true, so the first token is returned.
        bool found = Name == null;
        for (int index = 0; index < tokens.Length; index++)
        {
            string token = tokens[index];
            // Only the token right after the match is returned: for Name "b" in "a=1, b=2" the
            // result is "2". If that next token is empty, for example in "b = 2", the empty string
            // is returned.
            if (found)
            {
                return token;
            }
            if (token.Equals(Name))
            {
                found = true;
            }
        }
        // Reached when Name never matches or matches only the last token.
        return null;
    }

    internal static unsafe CDatatypeInfo* getTypeRecord(int datatypeNumber)
    {
        // The datatype number is the index passed to ddo over the emitter's m_typesinfo; what
        // comes back is read as a pointer to the CDatatypeInfo record, and that record pointer is
        // returned.
        return *(CDatatypeInfo**)ddo(CCodeEmitter.Emitter().m_typesinfo, (uint)datatypeNumber);
    }

    internal static unsafe Type GetSystemType(CDatatype* datatype)
    {
        // When no Type has been stored in the record's handle at offset 48, the process breaks
        // into an attached debugger; execution then goes on and returns whatever the handle holds,
        // which may be null.
        if (GetTypeFromHandle((dx*)((nint)getTypeRecord(*(int*)datatype) + 48)) == null)
        {
            DebugBreak();
        }
        return GetTypeFromHandle((dx*)((nint)getTypeRecord(*(int*)datatype) + 48));
    }

    internal static unsafe VMemberInfo[] GetMembers(CDatatype* datatype)
    {
        // Every overload here reads the datatype number from the first int of the CDatatype, so a
        // CDatatype must start with that number.
        return bzn(getTypeRecord(*(int*)datatype));
    }

    internal static unsafe VMemberInfo[] GetMembers(CDatatype* datatype, std.bc* name, [MarshalAs(UnmanagedType.U1)] bool includePrivateMembers, [MarshalAs(UnmanagedType.U1)] bool caseSensitive)
    {
        return bzn(getTypeRecord(*(int*)datatype), name, includePrivateMembers, caseSensitive);
    }

    internal static unsafe sbyte* GetTypeShortName(CDatatype* datatype)
    {
        // The short name string object is at offset 24 of the type record and the full name at
        // offset 0.
        return dgw((std.bc*)((nint)getTypeRecord(*(int*)datatype) + 24));
    }

    internal static unsafe sbyte* GetTypeName(CDatatype* datatype)
    {
        return dgw((std.bc*)getTypeRecord(*(int*)datatype));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsArrayType(CDatatype* datatype)
    {
        // Reads the Type straight from the handle, with no empty check, so a record without a Type
        // fails here instead of reaching DebugBreak.
        return ResolveTypeHandle((dx*)((nint)getTypeRecord(*(int*)datatype) + 48)).IsArray;
    }

    internal static unsafe CDatatype* GetElementDatatype(CDatatype* datatype, CDatatype* result)
    {
        int typeNumber = *(int*)datatype;
        // Datatype number 17 is answered without its type record: the element datatype number
        // written to result is 0. IsPointerType also treats number 17 as a pointer type.
        if (typeNumber == 17)
        {
            *(int*)result = 0;
            return result;
        }
        // For every other number, bzv fills result from the type record.
        bzv(getTypeRecord(typeNumber), result);
        return result;
    }

    internal static unsafe CDatatype* MakeArrayDatatype(CDatatype* datatype, CDatatype* result)
    {
        // The caller supplies result and gets the same pointer back; the overload below also
        // passes a rank count to bzs.
        bzr(getTypeRecord(*(int*)datatype), result);
        return result;
    }

    internal static unsafe CDatatype* MakeArrayDatatype(CDatatype* datatype, CDatatype* result, int ranks)
    {
        bzs(getTypeRecord(*(int*)datatype), result, ranks);
        return result;
    }

    internal static unsafe VConstructorInfo GetDelegateConstructor(CDatatype* datatype)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        // Offsets 84, 88, 92 and 96 of the record hold the handles for the delegate constructor,
        // Invoke, BeginInvoke and EndInvoke. If the slot is empty, bzu is called with the record
        // and the handle is read again, so the result is whatever that call left there, or null.
        du* constructorHandle = (du*)((nint)info + 84);
        if (GetConstructor(constructorHandle) == null)
        {
            bzu(info);
        }
        return GetConstructor(constructorHandle);
    }

    internal static unsafe VMethodInfo GetInvokeMethod(CDatatype* datatype)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        dw* methodHandle = (dw*)((nint)info + 88);
        if (GetMethodFromHandle(methodHandle) == null)
        {
            bzu(info);
        }
        return GetMethodFromHandle(methodHandle);
    }

    internal static unsafe VMethodInfo GetBeginInvokeMethod(CDatatype* datatype)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        dw* methodHandle = (dw*)((nint)info + 92);
        if (GetMethodFromHandle(methodHandle) == null)
        {
            bzu(info);
        }
        return GetMethodFromHandle(methodHandle);
    }

    internal static unsafe VMethodInfo GetEndInvokeMethod(CDatatype* datatype)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        dw* methodHandle = (dw*)((nint)info + 96);
        if (GetMethodFromHandle(methodHandle) == null)
        {
            bzu(info);
        }
        return GetMethodFromHandle(methodHandle);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCategoryThree(CDatatype* datatype)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        // A category of 0 means not yet computed: bzw is called to fill offset 120 and the result
        // is cached in the record, so later calls skip it until ResetDatatypeInfo clears it.
        if (*(int*)((nint)info + 120) == 0)
        {
            bzw(info);
        }
        return *(int*)((nint)info + 120) == 3;
    }

    internal static unsafe string GetDefaultMemberName(CDatatype* datatype, [MarshalAs(UnmanagedType.U1)] bool includeParents)
    {
        string value = null;
        // Only the first attribute whose constructor belongs to the cached DefaultMemberAttribute
        // type counts; its first constructor argument is taken as the name. With no such attribute
        // the result is null.
        List<VCustomAttributeData> attributes = caw(datatype, includeParents);
        if (attributes.Count > 0)
        {
            Type attributeType = CCodeEmitter.TypeCache().@get(TCache.DefaultMemberAttribute);
            foreach (VCustomAttributeData attribute in attributes)
            {
                if (attribute.Constructor.DeclaringType == attributeType)
                {
                    VCustomAttributeTypedArgument argument = attribute.ConstructorArguments[0];
                    value = (string)argument.Value;
                    break;
                }
            }
        }
        return value;
    }

    internal static unsafe VConstructorInfo FindConstructor(CDatatype* datatype)
    {
        return bzq(getTypeRecord(*(int*)datatype));
    }

    internal static unsafe VMethodInfo GetMethod(CDatatype* datatype, std.bc* name, BindingFlags flags, Type[] @params)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        VMethodInfo method = null;
        // A zero byte at offset 116 allows plain reflection on the stored Type, but only when that
        // Type is not a constructed generic with local arguments: nongeneric types, generic
        // definitions, and generics without local arguments qualify. Every other case falls
        // through to the manual scan below.
        if (*(byte*)((nint)info + 116) == 0)
        {
            if (!GetSystemType(datatype).IsGenericType || ResolveTypeHandle((dx*)((nint)info + 48)).IsGenericTypeDefinition || !genHasLocalArguments(GetTypeFromHandle((dx*)((nint)info + 48))))
            {
                // If any requested parameter type is local to the emitter, the reflection path
                // gives up and returns null at once, without trying the manual scan.
                foreach (Type parameterType in @params)
                {
                    if (CCodeEmitter.Emitter().isLocalType(parameterType))
                    {
                        return method;
                    }
                }
                // Type.GetMethod gets the given flags, no binder and no modifiers, so its
                // parameter types must match exactly.
                MethodInfo found = ResolveTypeHandle((dx*)((nint)info + 48)).GetMethod(new string(dgw(name)), flags, null, @params, null);
                if (found != null)
                {
                    method = new VMethodInfo(found);
                }
                return method;
            }
        }
        // The manual scan rebuilds the BindingFlags test by hand: static or instance, public or
        // nonpublic, and IgnoreCase turned into the case sensitivity passed to bzn. If neither
        // Public nor NonPublic is set, no method can match and null is returned.
        bool wantInstance = (flags & BindingFlags.Instance) != 0;
        bool wantStatic = (flags & BindingFlags.Static) != 0;
        bool wantPublic = (flags & BindingFlags.Public) != 0;
        bool wantNonPublic = (flags & BindingFlags.NonPublic) != 0;
        bool caseSensitive = (flags & BindingFlags.IgnoreCase) == 0;
        VMemberInfo[] members = bzn(info, name, wantNonPublic, caseSensitive);
        for (int index = 0; index < members.Length; index++)
        {
            if (members[index].MemberType != MemberTypes.Method)
            {
                continue;
            }
            method = members[index] as VMethodInfo;
            // For example, flags Instance|Public skip a public static method, and flags
            // Static|NonPublic accept a private static one.
            if ((wantInstance && !method.IsStatic || wantStatic && method.IsStatic) && (wantPublic && method.IsPublic || wantNonPublic && !method.IsPublic))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Parameter types must match in count and in order, each compared by reference
                // equality; the first method that passes is returned.
                if (parameters.Length == @params.Length)
                {
                    bool matches = true;
                    for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
                    {
                        if (parameters[parameterIndex].ParameterType != @params[parameterIndex])
                        {
                            matches = false;
                            break;
                        }
                    }
                    if (matches)
                    {
                        return method;
                    }
                }
            }
            // Clearing method here keeps the candidate that failed from being returned when the
            // loop ends.
            method = null;
        }
        return method;
    }

    internal static unsafe VEventInfo GetEvent(CDatatype* datatype, std.bc* name, BindingFlags flags)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        VEventInfo result = null;
        // The byte at offset 116 picks the path, as in GetMethod, but without the generic check:
        // when it is set, events come from the bzn member list, otherwise from Type.GetEvent.
        if (*(byte*)((nint)info + 116) != 0)
        {
            bool includeNonPublic = (flags & BindingFlags.NonPublic) != 0;
            bool caseSensitive = (flags & BindingFlags.IgnoreCase) == 0;
            VMemberInfo[] members = bzn(info, name, includeNonPublic, caseSensitive);
            for (int index = 0; index < members.Length; index++)
            {
                // The loop does not stop at a match, so if several events come back, the last one
                // is returned. Flags other than NonPublic and IgnoreCase play no part on this
                // path.
                if (members[index].MemberType == MemberTypes.Event)
                {
                    result = members[index] as VEventInfo;
                }
            }
        }
        else
        {
            EventInfo found = ResolveTypeHandle((dx*)((nint)info + 48)).GetEvent(new string(dgw(name)), flags);
            if (found != null)
            {
                result = new VEventInfo(found);
            }
        }
        return result;
    }

    internal static unsafe VEventInfo GetEvent(CDatatype* datatype, std.bc* name)
    {
        // Looks for public instance events only; IgnoreCase is added whenever dgx(g_options) is
        // false.
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
        if (!dgx(g_options))
        {
            flags |= BindingFlags.IgnoreCase;
        }
        return GetEvent(datatype, name, flags);
    }

    internal static unsafe CDatatype* GetBaseDatatype(CDatatype* datatype, CDatatype* result)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        *(int*)result = *(int*)((nint)info + 56);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValueType(CDatatype* datatype)
    {
        return GetSystemType(datatype).IsValueType;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAbstractType(CDatatype* datatype)
    {
        Type type = GetSystemType(datatype);
        // Array types are reported as not abstract even when reflection marks them abstract.
        return type.IsAbstract && !type.IsArray;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGenericType(CDatatype* datatype)
    {
        return GetSystemType(datatype).IsGenericType;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullableType(CDatatype* datatype)
    {
        // The checks run in this order so that GetGenericTypeDefinition, which throws for a
        // nongeneric type, is called only on constructed generic value types; the definition is
        // then matched against the cached Nullable type with typesMatch.
        return GetSystemType(datatype).IsValueType && GetSystemType(datatype).IsGenericType && !GetSystemType(datatype).IsGenericTypeDefinition && typesMatch(GetSystemType(datatype).GetGenericTypeDefinition(), CCodeEmitter.TypeCache().@get(TCache.Nullable));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameType(CDatatype* datatype, Type t)
    {
        return GetSystemType(datatype) == t;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPointerType(CDatatype* datatype)
    {
        // Number 17 counts as a pointer without its record being read, matching the special case
        // in GetElementDatatype.
        return *(int*)datatype == 17 || GetSystemType(datatype).IsPointer;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDelegateType(CDatatype* datatype)
    {
        // A type whose direct base is the cached MulticastDelegate is accepted at once; deeper
        // inheritance is left to checkIsSubclass.
        if (ResolveTypeHandle((dx*)((nint)getTypeRecord(*(int*)datatype) + 48)).BaseType == CCodeEmitter.TypeCache().@get(TCache.MulticastDelegate))
        {
            return true;
        }
        return checkIsSubclass(GetTypeFromHandle((dx*)((nint)getTypeRecord(*(int*)datatype) + 48)), CCodeEmitter.TypeCache().@get(TCache.MulticastDelegate));
    }

    internal static unsafe std.cp* GetTypeRecordList(CDatatype* datatype)
    {
        return bzp(getTypeRecord(*(int*)datatype));
    }

    internal static unsafe CDatatype* GetDeclaringDatatype(CDatatype* datatype, CDatatype* result)
    {
        CDatatypeInfo* info = getTypeRecord(*(int*)datatype);
        *(int*)result = *(int*)((nint)info + 52);
        return result;
    }

    internal static unsafe void DestroyWideString(std.cr* text)
    {
        dfu((std.cu*)text);
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe cz* AllocHandle(cz* holder)
    {
        // GCHandle.Alloc(null) makes a normal handle with no target yet. Its value is stored as
        // the holder's first int, which every getter and FreeHandle later read back. Each
        // AllocHandle overload works this way.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(cz* holder)
    {
        // Rebuilds the GCHandle from the stored int and frees it, then zeroes the holder. Freeing
        // the same holder twice, or reading it after the free, fails in GCHandle.FromIntPtr
        // because the value is zero. Each FreeHandle overload follows this pattern.
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe cz* SetHandleTarget(cz* holder, VMemberInfo[] t)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        // Replaces whatever the handle held before; the handle value itself stays the same, so
        // copies of the holder see the new target. The holder is returned so the call can be
        // chained.
        handle.Target = t;
        return holder;
    }

    [SecuritySafeCritical]
    internal static unsafe VMemberInfo[] GetMemberArray(cz* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        // Returns the stored member array, or null if SetHandleTarget has not been called since
        // AllocHandle.
        return (VMemberInfo[])handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe VMemberInfo[] PeekMemberArray(cz* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        return (VMemberInfo[])handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(da* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(db* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(de* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CCodeEmitter GetCodeEmitter(dj* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        // The holder must hold a handle whose target is a CCodeEmitter; any other target makes the
        // cast throw.
        return (CCodeEmitter)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dk* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dl* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dn* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dq* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(dr* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe du* AllocHandle(du* holder)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(du* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe du* SetHandleTarget(du* holder, VConstructorInfo t)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Target = t;
        return holder;
    }

    [SecuritySafeCritical]
    internal static unsafe VConstructorInfo GetConstructor(du* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        // GetDelegateConstructor relies on this returning null for an empty handle, which is how
        // it knows to call bzu.
        return (VConstructorInfo)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(dv* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe dw* AllocHandle(dw* holder)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dw* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe dw* SetHandleTarget(dw* holder, VMethodInfo t)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Target = t;
        return holder;
    }

    [SecuritySafeCritical]
    internal static unsafe VMethodInfo GetMethodFromHandle(dw* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        // Also used by GetMethodSymbolInfo and the delegate accessors, where a null result marks a
        // slot not yet filled.
        return (VMethodInfo)handle.Target;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe dx* AllocHandle(dx* holder)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dx* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe dx* SetHandleTarget(dx* holder, Type t)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Target = t;
        return holder;
    }

    [SecuritySafeCritical]
    internal static unsafe Type GetTypeFromHandle(dx* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        // GetSystemType calls this and tests for null before it trusts the Type.
        return (Type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Type ResolveTypeHandle(dx* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        return (Type)handle.Target;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe dy* AllocHandle(dy* holder)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(dy* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool compareSymbolNames(std.cu* x, std.cu* y)
    {
        bool equal;
        // When dgx(g_options) is true, the comparison is delegated to dex; otherwise both strings
        // are turned into wide char pointers with dfv and compared with _wcsicmp, ignoring case,
        // where 0 means equal.
        if (dgx(g_options))
        {
            equal = dex(x, y);
        }
        else
        {
            equal = _wcsicmp(dfv(x), dfv(y)) == 0;
        }
        return equal;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool compareSymbolNames(std.bc* x, std.bc* y)
    {
        bool equal;
        // Narrow-string version of the comparison: dei when dgx(g_options) is true, otherwise
        // _stricmp on the char pointers from dgw.
        if (dgx(g_options))
        {
            equal = dei(x, y);
        }
        else
        {
            equal = _stricmp(dgw(x), dgw(y)) == 0;
        }
        return equal;
    }

    internal static VParameterInfo[] CreateParameterInfos(Type[] types, MemberInfo mi)
    {
        // Builds one VParameterInfo per type, with its position in the array and the owning
        // member; an empty types array gives an empty result.
        VParameterInfo[] parameters = new VParameterInfo[types.Length];
        for (int index = 0; index < types.Length; index++)
        {
            parameters[index] = new VParameterInfo(types[index], index, mi);
        }
        return parameters;
    }
}
