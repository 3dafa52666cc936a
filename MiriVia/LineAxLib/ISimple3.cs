/*
 * Declares the managed view of a COM dual interface, so callers can drive an external component
 * through typed properties and methods that the runtime forwards to the COM object. It has three
 * groups of members: settable double and int properties, an enum-typed run option, and an
 * int-returning CalculateBatch call. It also has index-based getters, where a count method pairs
 * with per-index reads for component results and for error entries. The interface holds no state
 * of its own. Every value lives in the COM object, and each property access or call crosses the
 * interop boundary.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LineAxLib
{
    /// <summary>
    /// The Guid must match the interface identifier in the COM type library, because ComImport
    /// makes the runtime query the object for that IID. TypeIdentifier makes the type take part in
    /// type equivalence, so copies of it embedded in different assemblies count as the same
    /// interface when their Guid matches. No InterfaceType attribute is given, so the interface is
    /// treated as dual: declaration order sets the vtable slots, and reordering or inserting
    /// members would send calls to the wrong slots.
    /// </summary>
    [Guid("4354D1E1-9B18-411F-8A1D-A5B2C6C83DEA")]
    [ComImport]
    [TypeIdentifier]
    public interface ISimple3
    {
        /// <summary>
        /// Each property repeats the same DispId on the property and on both accessors, so
        /// late-bound IDispatch callers and early-bound vtable callers reach the same member. The
        /// get and set accessors each take their own vtable slot, in the order they are declared.
        /// </summary>
        [DispId(1)]
        double m_G
        {
            // InternalCall means there is no managed body: the runtime dispatches the call to the
            // COM object, and any failing HRESULT it returns is raised as a managed exception.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
            // In on the setter value means it is marshalled only from the caller to the COM
            // object, never copied back.
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            set;
        }

        [DispId(2)]
        double m_Ra
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            set;
        }

        [DispId(3)]
        double m_Rb
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            set;
        }

        [DispId(4)]
        double m_ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            set;
        }

        [DispId(5)]
        double m_Te
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            set;
        }

        [DispId(6)]
        double m_Lo
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            set;
        }

        [DispId(7)]
        double m_Li
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            set;
        }

        [DispId(8)]
        double m_Emod
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            set;
        }

        [DispId(9)]
        double m_Pois
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            set;
        }

        [DispId(10)]
        double m_Tox
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            set;
        }

        [DispId(11)]
        double m_Ts
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            set;
        }

        [DispId(12)]
        double m_Fa
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            set;
        }

        [DispId(13)]
        double m_Fb
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            set;
        }

        [DispId(14)]
        double m_Disp_T
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            set;
        }

        [DispId(15)]
        double m_Disp_P_Shellside
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            set;
        }

        [DispId(16)]
        double m_Corrosion
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(16)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(16)]
            set;
        }

        /// <summary>
        /// DispIds here are not contiguous, with values such as 17, 20, 21 and 25 skipped. Each
        /// number must equal the one in the type library, so renumbering to close the gaps would
        /// break late-bound calls.
        /// </summary>
        [DispId(18)]
        double m_Pres_Shellside
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            set;
        }

        /// <summary>
        /// Unlike most inputs this one is a 32-bit int, so a caller cannot pass a fractional value
        /// through it.
        /// </summary>
        [DispId(19)]
        int m_ISymmetric
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(19)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(19)]
            set;
        }

        [DispId(22)]
        double m_Stiffness
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(22)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(22)]
            set;
        }

        /// <summary>
        /// Returns how many component entries the object exposes. The Get methods that take an
        /// index read one entry each, and the interface itself does no bounds checking on that
        /// index.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetComponentCount();

        /// <summary>
        /// Passes the index by value as In. Whatever happens on an out-of-range index is decided by
        /// the COM object and reaches the caller as an exception if it returns a failing HRESULT.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetComponentStressMaxMembrane([In] int index);

        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetComponentStressMembranePlusBending([In] int index);

        /// <summary>
        /// The result comes back as a BSTR. The marshaller copies it into a managed string and
        /// frees the native one, so callers get an ordinary string with nothing to release.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComponentDescription([In] int index);

        [DispId(28)]
        double m_Disp_P_Tubeside
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(28)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(28)]
            set;
        }

        /// <summary>
        /// Runs a calculation on the COM object and returns its int result. The interface leaves
        /// the meaning of that value, and any call order around it, to the COM object.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int CalculateBatch();

        /// <summary>
        /// The RUNOPTION enum is int-backed, so it crosses the boundary as a plain 32-bit value. A
        /// number outside the named members can still be stored and sent.
        /// </summary>
        [DispId(30)]
        RUNOPTION m_RunOption
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            set;
        }

        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetComponentLoadCaseID([In] int index);

        /// <summary>
        /// The error list follows the same count-plus-index shape as components: read this count,
        /// then call the severity and description getters for each index.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetErrorsCount();

        /// <summary>
        /// The severity comes back as ERRORSEVERITY, which is marshalled from the integer value the
        /// COM object returns.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        ERRORSEVERITY GetErrorSeverity([In] int index);

        /// <summary>
        /// Like GetComponentDescription, the text comes back as a BSTR that the marshaller converts
        /// and frees.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDescription([In] int index);

        [DispId(38)]
        int m_CalcVersion
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(38)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(38)]
            set;
        }

        /// <summary>
        /// These SE getters sit beside the plain ones and take the same component index, so one
        /// index selects matching values across both families.
        /// </summary>
        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetComponentStressMaxMembraneSE([In] int index);

        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetComponentStressMembranePlusBendingSE([In] int index);

        [DispId(47)]
        double m_Pres_Shellside_MinimumDes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(47)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(47)]
            set;
        }

        [DispId(48)]
        double m_Disp_P_Shellside_MinimumDes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(48)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(48)]
            set;
        }

        [DispId(49)]
        int m_ASMEVersion
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(49)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(49)]
            set;
        }

        [DispId(50)]
        double m_Pres_Shellside_MaximumDes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(50)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(50)]
            set;
        }

        [DispId(51)]
        double m_Disp_P_Shellside_MaximumDes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(51)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(51)]
            set;
        }

        [DispId(52)]
        double m_Disp_P_Tubeside_MinimumDes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(52)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(52)]
            set;
        }

        [DispId(53)]
        double m_Disp_P_Tubeside_MaximumDes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(53)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(53)]
            set;
        }

        [DispId(54)]
        double m_Pres_ShellsideMinimumOpe
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(54)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(54)]
            set;
        }

        [DispId(55)]
        double m_Disp_P_Shellside_MinimumOpe
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(55)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(55)]
            set;
        }

        [DispId(56)]
        double m_Disp_P_Tubeside_MinimumOpe
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(56)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(56)]
            set;
        }

        /// <summary>
        /// This is the only property with a setter and no getter, so it can be written but never
        /// read back through this interface.
        /// </summary>
        [DispId(76)]
        int m_ParentProcessId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(76)]
            set;
        }
    }
}
