/*
 * COM interface imported by its IID, exposing IsLicensed, which takes a uint feature id and
 * returns bool.
 */
namespace MiriVia
{
    using System;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4BBE69B7-902B-44DE-BA60-5E51F89290CB")]
    [ComImport]
    public interface ICEILicense
    {
        
         bool IsLicensed(uint AFeatureID);
    }


}
