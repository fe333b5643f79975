/*
 * Wraps reflection members in V*Info objects, remapping members of generic types onto their
 * constructed forms, and provides small pointer-level helpers over native structures. The first
 * WrapMemberInfoArray works out, for each member, the constructed type it belongs to and the
 * matching member on that type's generic definition. It hands both to TypeBuilder, so the wrapper
 * holds a member of the closed type together with parameter and return types converted through
 * genConv; the second overload wraps members as they are. The other helpers read and write fixed
 * offsets inside native structures, or pair a cleanup call with a deletion that flags decide. Some
 * keep a GCHandle as an int in the first four bytes of a small structure, so a slot must be
 * allocated before its Target is set or read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;
using System.Security;
using System.Security.Permissions;
using VulcanRuntimeInternal;
using VulcanRuntimeInternalNonGeneric;

static internal partial class Module1
{

    /// <summary>
    /// Takes the members reported for userType, which must be a generic type because
    /// GetGenericTypeDefinition is called on it for every member, and the genConv map used to
    /// rewrite generic parameters. Returns one wrapper per kept member, in input order. Methods
    /// that are not public, protected or protected internal are dropped, and so are TypeInfo and
    /// Custom entries.
    /// </summary>
    unsafe internal static VMemberInfo[] WrapMemberInfoArray(MemberInfo[] memberInfo, Dictionary<Type, Type> genConv, Type userType)
    {
        // Declared outside the loop; the overload branch clears it before matching candidates, so
        // no value from an earlier member is reused.
        MemberInfo genericMember = null;
        int length = memberInfo.Length;
        List<VMemberInfo> output = new List<VMemberInfo>(length);
        // Caches the argument conversion dictionary per constructed base type, so several
        // overloaded members from one base compute it only once; the cache lives only for this
        // call.
        Dictionary<Type, Dictionary<Type, Type>> localMemberArgParamConversion = new Dictionary<Type, Dictionary<Type, Type>>();
        for (int index = 0; index < length; index++)
        {
            MemberInfo member = memberInfo[index];
            Type genTypeDefBase;
            bool isGeneric = true;
            // Three cases. A member declared on userType's own definition binds to userType
            // directly. A member whose declaring type is not generic is wrapped unchanged. A
            // member of another generic type is matched on that type's definition, which
            // TypeBuilder needs further down.
            if (member.DeclaringType == userType.GetGenericTypeDefinition())
            {
                genTypeDefBase = userType;
                genericMember = member;
            }
            else
            {
                genTypeDefBase = member.DeclaringType;
                if (!genTypeDefBase.IsGenericType)
                {
                    genericMember = member;
                    isGeneric = false;
                }
                else
                {
                    // Closes the declaring type's definition over its arguments after they pass
                    // through genConvertTypes with genConv; if the definition is Base<T> and the
                    // converted arguments are {U}, genTypeDefBase becomes Base<U>.
                    Type[] types = Module1.genConvertTypes(genTypeDefBase.GetGenericArguments(), genConv);
                    Type typeDefinition = genTypeDefBase.GetGenericTypeDefinition();
                    genTypeDefBase = typeDefinition.MakeGenericType(types);
                    // Looks up same-named members of the same kind on the open definition, at any
                    // visibility, static or instance, because TypeBuilder.GetMethod, GetField and
                    // GetConstructor expect a member of the generic type definition.
                    MemberInfo[] candidates = typeDefinition.GetMember(member.Name, member.MemberType, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    // A single candidate is taken without comparing parameters.
                    if (candidates.Length == 1)
                    {
                        genericMember = candidates[0];
                    }
                    else
                    {
                        // Several candidates means overloads. The member's own parameter types,
                        // converted with no dictionary, are compared with each candidate's
                        // parameter types, converted with the base type's argument conversion.
                        // Properties compare index parameters, and every other member is treated
                        // as a MethodBase.
                        Type[] memberParams = Module1.genConvertParams(member is PropertyInfo ? ((PropertyInfo)member).GetIndexParameters() : ((MethodBase)member).GetParameters(), null);
                        Dictionary<Type, Type> argConversion = null;
                        if (localMemberArgParamConversion.ContainsKey(genTypeDefBase))
                        {
                            argConversion = localMemberArgParamConversion[genTypeDefBase];
                        }
                        else
                        {
                            argConversion = Module1.genGetArgumentConversionDictionary(genTypeDefBase);
                            localMemberArgParamConversion[genTypeDefBase] = argConversion;
                        }
                        // Reset so that a failed search leaves null rather than a match from an
                        // earlier member; the first candidate whose types match wins.
                        genericMember = null;
                        for (int candidateIndex = 0; candidateIndex < candidates.Length; candidateIndex++)
                        {
                            if (Module1.typesMatch(Module1.genConvertParams(candidates[candidateIndex] is PropertyInfo ? ((PropertyInfo)candidates[candidateIndex]).GetIndexParameters() : ((MethodBase)candidates[candidateIndex]).GetParameters(), argConversion), memberParams))
                            {
                                genericMember = candidates[candidateIndex];
                                break;
                            }
                        }
                    }
                }
            }
            if (member == null)
            {
                continue;
            }
            // For a generic binding the wrapper receives three things: the member mapped onto
            // genTypeDefBase, the original member, and types converted through genConv. Otherwise
            // it wraps the member alone.
            switch (member.MemberType)
            {
                case MemberTypes.Constructor:
                    {
                        if (isGeneric)
                        {
                            // The constructor object comes from the definition's match, while its
                            // parameter types are converted from the original member.
                            output.Add(new VConstructorInfo(TypeBuilder.GetConstructor(genTypeDefBase, (ConstructorInfo)genericMember), member, Module1.genConvertParams(((MethodBase)member).GetParameters(), genConv)));
                            break;
                        }
                        output.Add(new VConstructorInfo(member));
                        break;
                    }
                case MemberTypes.Event:
                    {
                        if (isGeneric)
                        {
                            EventInfo eventInfo = (EventInfo)member;
                            EventInfo genericEvent = (EventInfo)genericMember;
                            VMethodInfo addMethod = null;
                            VMethodInfo removeMethod = null;
                            VMethodInfo raiseMethod = null;
                            // Each accessor, non-public ones included, is mapped on its own. An
                            // accessor the event lacks, or one for which TypeBuilder.GetMethod
                            // returns null, stays null in the wrapper.
                            if (eventInfo.GetAddMethod(true) != null)
                            {
                                MethodInfo addTarget = TypeBuilder.GetMethod(genTypeDefBase, genericEvent.GetAddMethod(true));
                                if (addTarget != null)
                                {
                                    addMethod = new VMethodInfo(addTarget, eventInfo.GetAddMethod(true), null, Module1.genConvertParams(addTarget.GetParameters(), genConv), Module1.genConvertType(addTarget.ReturnType, genConv));
                                }
                            }
                            if (eventInfo.GetRemoveMethod(true) != null)
                            {
                                MethodInfo removeTarget = TypeBuilder.GetMethod(genTypeDefBase, genericEvent.GetRemoveMethod(true));
                                if (removeTarget != null)
                                {
                                    removeMethod = new VMethodInfo(removeTarget, eventInfo.GetRemoveMethod(true), null, Module1.genConvertParams(removeTarget.GetParameters(), genConv), Module1.genConvertType(removeTarget.ReturnType, genConv));
                                }
                            }
                            if (eventInfo.GetRaiseMethod(true) != null)
                            {
                                MethodInfo raiseTarget = TypeBuilder.GetMethod(genTypeDefBase, genericEvent.GetRaiseMethod(true));
                                if (raiseTarget != null)
                                {
                                    raiseMethod = new VMethodInfo(raiseTarget, eventInfo.GetRaiseMethod(true), null, Module1.genConvertParams(raiseTarget.GetParameters(), genConv), Module1.genConvertType(raiseTarget.ReturnType, genConv));
                                }
                            }
                            // The handler type is converted through genConv so the wrapper states
                            // it in terms of the constructed type.
                            output.Add(new VEventInfo(member, Module1.genConvertType(eventInfo.EventHandlerType, genConv), addMethod, removeMethod, raiseMethod));
                            break;
                        }
                        output.Add(new VEventInfo(member));
                        break;
                    }
                case MemberTypes.Field:
                    {
                        if (isGeneric)
                        {
                            output.Add(new VFieldInfo(TypeBuilder.GetField(genTypeDefBase, (FieldInfo)genericMember), member, Module1.genConvertType(((FieldInfo)member).FieldType, genConv)));
                            break;
                        }
                        output.Add(new VFieldInfo(member));
                        break;
                    }
                case MemberTypes.Method:
                    {
                        MethodBase methodBase = (MethodBase)member;
                        // Only public, protected and protected internal methods are wrapped.
                        // Private, internal and private protected ones are skipped on both the
                        // generic and the non-generic path, because this check comes first.
                        if (!methodBase.IsPublic && !methodBase.IsFamily && !methodBase.IsFamilyOrAssembly)
                        {
                            break;
                        }
                        if (isGeneric)
                        {
                            Type[] genericArguments = null;
                            // A generic method's own type arguments are converted as well and
                            // passed along; a non-generic method gets null here.
                            if (methodBase.IsGenericMethod)
                            {
                                genericArguments = Module1.genConvertTypes(((MethodInfo)member).GetGenericArguments(), genConv);
                            }
                            MethodInfo method = TypeBuilder.GetMethod(genTypeDefBase, (MethodInfo)genericMember);
                            output.Add(new VMethodInfo(method, member, genericArguments, Module1.genConvertParams(methodBase.GetParameters(), genConv), Module1.genConvertType(((MethodInfo)member).ReturnType, genConv)));
                            break;
                        }
                        output.Add(new VMethodInfo(member));
                        break;
                    }
                case MemberTypes.Property:
                    {
                        if (isGeneric)
                        {
                            PropertyInfo property = (PropertyInfo)member;
                            PropertyInfo genericProperty = (PropertyInfo)genericMember;
                            VMethodInfo getter = null;
                            VMethodInfo setter = null;
                            // A getter or setter is mapped only when the property reports it can
                            // read or write and the accessor exists at any visibility; a read-only
                            // property gets a null setter.
                            if (property.CanRead && property.GetGetMethod(true) != null)
                            {
                                MethodInfo getTarget = TypeBuilder.GetMethod(genTypeDefBase, genericProperty.GetGetMethod(true));
                                getter = new VMethodInfo(getTarget, property.GetGetMethod(true), null, Module1.genConvertParams(getTarget.GetParameters(), genConv), Module1.genConvertType(getTarget.ReturnType, genConv));
                            }
                            if (property.CanWrite && property.GetSetMethod(true) != null)
                            {
                                MethodInfo setTarget = TypeBuilder.GetMethod(genTypeDefBase, genericProperty.GetSetMethod(true));
                                setter = new VMethodInfo(setTarget, property.GetSetMethod(true), null, Module1.genConvertParams(setTarget.GetParameters(), genConv), Module1.genConvertType(setTarget.ReturnType, genConv));
                            }
                            // Index parameters are converted too, so an indexer keeps converted
                            // key types.
                            output.Add(new VPropertyInfo(member, Module1.genConvertType(property.PropertyType, genConv), Module1.genConvertParams(property.GetIndexParameters(), genConv), getter, setter));
                            break;
                        }
                        output.Add(new VPropertyInfo(member));
                        break;
                    }
                // These kinds produce no wrapper and do not stop the loop.
                case MemberTypes.TypeInfo:
                case MemberTypes.Custom:
                    break;
                case MemberTypes.NestedType:
                    {
                        Type nestedType = member as Type;
                        if (isGeneric)
                        {
                            // For a generic binding the nested type is converted through genConv,
                            // and the original is kept alongside it.
                            output.Add(new VNestedType(Module1.genConvertType(nestedType, genConv), nestedType));
                        }
                        else
                        {
                            output.Add(new VNestedType(nestedType));
                        }
                        break;
                    }
                // Any other MemberTypes value ends the loop and returns what has been collected so
                // far, so members that follow it in the input are not wrapped.
                default:
                    return output.ToArray();
            }
        }
        return output.ToArray();
    }

    /// <summary>
    /// Wraps members with no generic remapping. Null entries are skipped and each remaining member
    /// is wrapped as it is. The method visibility filter and the handling of TypeInfo, Custom and
    /// unknown kinds are the same as in the overload above.
    /// </summary>
    unsafe internal static VMemberInfo[] WrapMemberInfoArray(MemberInfo[] memberInfo)
    {
        int length = memberInfo.Length;
        List<VMemberInfo> output = new List<VMemberInfo>(length);
        for (int index = 0; index < length; index++)
        {
            MemberInfo member = memberInfo[index];
            if (member == null)
            {
                continue;
            }
            switch (member.MemberType)
            {
                case MemberTypes.Constructor:
                    output.Add(new VConstructorInfo(member));
                    break;

                case MemberTypes.Event:
                    output.Add(new VEventInfo(member));
                    break;

                case MemberTypes.Field:
                    output.Add(new VFieldInfo(member));
                    break;

                case MemberTypes.Method:
                    {
                        // Methods are cast to MethodInfo here, so the wrapper receives the typed
                        // method.
                        MethodInfo method = (MethodInfo)member;
                        if (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly)
                        {
                            output.Add(new VMethodInfo(method));
                        }
                        break;
                    }

                case MemberTypes.Property:
                    output.Add(new VPropertyInfo(member));
                    break;

                case MemberTypes.TypeInfo:
                case MemberTypes.Custom:
                    break;

                case MemberTypes.NestedType:
                    output.Add(new VNestedType(member as Type));
                    break;

                default:
                    return output.ToArray();
            }
        }
        return output.ToArray();
    }

    /// <summary>
    /// Compares the first four bytes of self, read as an int, with the enum value t; cda below
    /// returns the opposite result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool cbf(CDatatype* self, Datatype t)
    {
        return (*((int*)self) == (int)t);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool cda(CDatatype* self, Datatype t)
    {
        return (*((int*)self) != (int)t);
    }

    /// <summary>
    /// Copies the int stored at t into the first four bytes of self and returns self so calls can
    /// be chained. cdc and the cdb overload that takes a CDatatype pointer make the same four-byte
    /// copy from another CDatatype.
    /// </summary>
    unsafe internal static CDatatype* cdb(CDatatype* self, Datatype* t)
    {
        *((int*)self) = *((int*)t);
        return self;
    }

    unsafe internal static CDatatype* cdc(CDatatype* self, CDatatype* dt)
    {
        *((int*)self) = *((int*)dt);
        return self;
    }

    /// <summary>
    /// Sets the stored value to zero and returns self.
    /// </summary>
    unsafe internal static CDatatype* cdb(CDatatype* self)
    {
        *((int*)self) = 0;
        return self;
    }

    [SpecialName]
    unsafe internal static CDatatype* cdb(CDatatype* self, CDatatype* dt)
    {
        *((int*)self) = *((int*)dt);
        return self;
    }

    /// <summary>
    /// Reports whether the byte at offset 0x42 of the symbol is nonzero; cdj does the same for
    /// offset 0x4e.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool cdi(CVarSymbol* self)
    {
        return (*((byte*)self + 0x42) != 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool cdj(CVarSymbol* self)
    {
        return (*((byte*)self + 0x4e) != 0);
    }

    /// <summary>
    /// Gets a Type from the CDatatype at offset 0x34 through Module1.bzx. It sets the byte at
    /// offset 0x4f to 1 when that type is a class, interface or array; for any other type the byte
    /// keeps its current value and is never cleared here.
    /// </summary>
    unsafe internal static void cdk(CVarSymbol* self)
    {
        Type type = Module1.bzx((CDatatype*)((byte*)self + 0x34));
        if ((type.IsClass || type.IsInterface) || type.IsArray)
        {
            *((sbyte*)((byte*)self + 0x4f)) = 1;
        }
    }

    /// <summary>
    /// Calls Module1.dhm on self, then releases self only when bit 0 of flags is set: flags 1 or 3
    /// delete, while 0 or 2 keep the storage. self is returned in both cases, so the result must
    /// not be dereferenced after a deletion. The functions from here to cdy follow the same
    /// pattern, each with its own cleanup call.
    /// </summary>
    unsafe internal static void* cdp(std.ca* self, uint flags)
    {
        Module1.dhm((std.ha*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdq(CSymbolTable* self, uint flags)
    {
        Module1.cdg(self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdr(std.cc* self, uint flags)
    {
        Module1.dho(self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cds(std.be* self, uint flags)
    {
        Module1.dhb(self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdt(std.bd* self, uint flags)
    {
        Module1.dhd(self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdu(std.cd* self, uint flags)
    {
        Module1.dhx(self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdv(std.ce* self, uint flags)
    {
        Module1.dhv((std.dz*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdw(std.cf* self, uint flags)
    {
        Module1.dht((std.ec*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdx(std.cg* self, uint flags)
    {
        Module1.dhz((std.hb*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cdy(std.ch* self, uint flags)
    {
        Module1.did((std.hd*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Runs Module1.djk on the part of the match result that starts at offset 8 and leaves the
    /// first eight bytes untouched.
    /// </summary>
    unsafe internal static void cdz(OverloadMatchResult* self)
    {
        Module1.djk((std.hw*)((byte*)self + 8));
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its value, converted to an int, in the first
    /// four bytes. The handle stays allocated until it is freed, so a slot filled this way needs a
    /// matching free call. ceb, cec, cef, cei, cej, cek and cen do the same for their own
    /// structures.
    /// </summary>
    [DebuggerStepThrough, SecuritySafeCritical]
    unsafe internal static da* cea(da* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    unsafe internal static de* ceb(de* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    unsafe internal static di* cec(di* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored int and frees it. It then zeroes the slot, so later
    /// reads find zero rather than the value of a released handle.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    unsafe internal static void ced(di* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)self));
        handle.Free();
        *((int*)self) = 0;
    }

    /// <summary>
    /// Sets the target of the handle already stored in self, so cec must have run first; the
    /// ModuleBuilder stays reachable through the handle until ced frees it.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    unsafe internal static di* cee(di* self, ModuleBuilder t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)self));
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    unsafe internal static dj* cef(dj* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    [DebuggerStepThrough, SecurityCritical]
    unsafe internal static void ceg(dj* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)self));
        handle.Free();
        *((int*)self) = 0;
    }

    /// <summary>
    /// Same as cee, but for a CCodeEmitter in a dj slot allocated by cef and freed by ceg.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    unsafe internal static dj* ceh(dj* self, CCodeEmitter t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)self));
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    unsafe internal static dn* cei(dn* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    unsafe internal static dq* cej(dq* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    unsafe internal static dr* cek(dr* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    /// <summary>
    /// Stores the parameter array as the target of the dr slot's handle, so cem can read it back
    /// later.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    unsafe internal static dr* cel(dr* self, VParameterInfo[] t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)self));
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Returns the handle's target cast to VParameterInfo[]; a slot whose target was never set
    /// yields null.
    /// </summary>
    [SecuritySafeCritical]
    unsafe internal static VParameterInfo[] cem(dr* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)self));
        return (VParameterInfo[])handle.Target;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    unsafe internal static dv* cen(dv* self)
    {
        IntPtr num = (IntPtr)GCHandle.Alloc(null);
        *((int*)self) = (int)num.ToPointer();
        return self;
    }

    /// <summary>
    /// Forwards self, reinterpreted, to dij; ces does the same from std.hk. The pairs cep and cet,
    /// ceq and ceu, and cer and cev share dik, dil and dim in the same way.
    /// </summary>
    unsafe internal static void ceo(std.hh* self)
    {
        Module1.dij((std.ho*)self);
    }

    unsafe internal static void cep(std.eu* self)
    {
        Module1.dik((std.hp*)self);
    }

    unsafe internal static void ceq(std.hi* self)
    {
        Module1.dil((std.hq*)self);
    }

    unsafe internal static void cer(std.hj* self)
    {
        Module1.dim((std.hr*)self);
    }

    unsafe internal static void ces(std.hk* self)
    {
        Module1.dij((std.ho*)self);
    }

    unsafe internal static void cet(std.hl* self)
    {
        Module1.dik((std.hp*)self);
    }

    unsafe internal static void ceu(std.hm* self)
    {
        Module1.dil((std.hq*)self);
    }

    unsafe internal static void cev(std.hn* self)
    {
        Module1.dim((std.hr*)self);
    }

    /// <summary>
    /// Passes self to dir as a std._Container_base12 pointer.
    /// </summary>
    unsafe internal static void cew(std.hs* self)
    {
        Module1.dir((std._Container_base12*)self);
    }

    unsafe internal static void* cex(std.eq* self, uint flags)
    {
        Module1.dfu((std.cu*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    unsafe internal static void* cey(std.hg* self, uint flags)
    {
        Module1.dgv((std.bc*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Cleanup starts at offset 4 and skips the first four bytes, then the optional delete follows.
    /// </summary>
    unsafe internal static void* cez(std.ht* self, uint flags)
    {
        Module1.dgs((antlr.bb*)((byte*)self + 4));
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Copies another match result into self field by field: the int at offset 0, the bytes at
    /// offsets 4, 5 and 6, then the part at offset 8 through Module1.diq. Byte 7 is not copied, and
    /// self is returned.
    /// </summary>
    [SpecialName]
    unsafe internal static OverloadMatchResult* cfa(OverloadMatchResult* self, OverloadMatchResult* other)
    {
        *((int*)self) = *((int*)other);
        *((byte*)self + 4) = *((byte*)other + 4);
        *((byte*)self + 5) = *((byte*)other + 5);
        *((byte*)self + 6) = *((byte*)other + 6);
        Module1.diq((std.hw*)((byte*)self + 8), (std.hw*)((byte*)other + 8));
        return self;
    }

    unsafe internal static void* cfb(std.eo* self, uint flags)
    {
        Module1.dgv((std.bc*)self);
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Same cleanup as cdz, followed by a deletion when bit 0 of flags is set.
    /// </summary>
    unsafe internal static void* cfc(OverloadMatchResult* self, uint flags)
    {
        Module1.djk((std.hw*)((byte*)self + 8));
        if (((flags & 1) != 0))
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// True only when the stored value is 10 or 11.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool cfd(CDatatype* self)
    {
        int num = *((int*)self);
        switch (num)
        {
            case 10:
            case 11:
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when the stored value lies in 1 to 11; outside that range the result is Module1.cak's
    /// answer, and cak is called only then. For example, 5 returns true at once, while 0 or 12
    /// defer to cak.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool cfe(CDatatype* self)
    {
        int lhs = *((int*)self);
        if ((((lhs < 1) || (lhs > 11)) && !Module1.cak(self)))
        {
            return false;
        }
        return true;
    }
}
