// Stand-in for Nozzle PRO (FEMANAGERLib.INozzlePRO), the outside finite-element program that analyses a
// nozzle: it takes the run the engineering view hands it, keeps it, and raises its finished event on the
// sinks advised on it. No analysis is made. Also the COM and ATL calls that reach it: CoCreateInstance,
// ATL's AtlUnadvise and DispEventUnadvise, and IDispatch::Invoke of an ATL event sink through the sink's
// map. The ids are this stand-in's own, not those of the program's type library.
using System;
using System.Collections.Generic;

namespace FEMANAGERLib
{
    /// <summary>A Nozzle PRO server: the runs taken, the sinks advised on its event connection point.</summary>
    internal sealed unsafe class NozzlePro : IAfxEventSource
    {
        internal static readonly Guid Clsid = new Guid("10a2aff0-a13b-47d3-a35e-3365e2e9f302");
        internal static readonly Guid Iid = new Guid("ee7f268b-08e1-4390-9db9-b9529373da2b");
        /// <summary>The event interface: dispid 1 is Finished(long result).</summary>
        internal static readonly Guid EventsIid = new Guid("11549dec-0180-43d8-9e7b-7a945a677231");
        internal const int CONNECT_E_NOCONNECTION = -2147220992;

        internal readonly List<double[]> Runs = new List<double[]>();
        internal readonly Dictionary<uint, int> Sinks = new Dictionary<uint, int>();
        private uint nextCookie = 1;

        public int Advise(Guid iid, IUnknown* sink, out uint cookie)
        {
            cookie = 0;
            if (iid != EventsIid)
            {
                return CONNECT_E_NOCONNECTION;
            }
            cookie = nextCookie++;
            Sinks[cookie] = (int)sink;
            return 0;
        }

        public int Unadvise(Guid iid, uint cookie) => iid == EventsIid && Sinks.Remove(cookie) ? 0 : CONNECT_E_NOCONNECTION;

        /// <summary>Takes the run, then tells every advised sink that it has finished (result 0).</summary>
        internal int Run(double[] values)
        {
            Runs.Add(values);
            foreach (int sink in new List<int>(Sinks.Values))
            {
                Module1.AtlSinkInvoke((IUnknown*)sink, 1, 0);
            }
            return 0;
        }
    }
}

/// <summary>An ATL sink map's entry: the event's dispid and the handler it calls with the event's argument.</summary>
internal unsafe struct AtlSinkEntry
{
    internal int DispId;
    internal delegate*<ATL.IDispEventSimpleImpl*, int, void> Handler;
}

internal unsafe partial class Module1
{
    /// <summary>The sink maps of the ATL event sinks, by the sink's address.</summary>
    internal static readonly Dictionary<int, AtlSinkEntry> atlSinkMaps = new Dictionary<int, AtlSinkEntry>();

    /// <summary>CoCreateInstance: a new Nozzle PRO server for its class and interface; REGDB_E_CLASSNOTREG for any other class.</summary>
    internal static int CoCreateInstance(_GUID* rclsid, IUnknown* pUnkOuter, uint dwClsContext, _GUID* riid, void** ppv)
    {
        *(int*)ppv = 0;
        if (*(Guid*)rclsid != FEMANAGERLib.NozzlePro.Clsid)
        {
            return -2147221164;
        }
        if (*(Guid*)riid != FEMANAGERLib.NozzlePro.Iid)
        {
            return -2147467262;
        }
        int unknown = (int)@new(16);
        afxComObjects[unknown] = new FEMANAGERLib.NozzlePro();
        *(int*)ppv = unknown;
        return 0;
    }

    /// <summary>INozzlePRO::Run: hands the server a run of count values.</summary>
    internal static int NozzleProRun(FEMANAGERLib.INozzlePRO* self, double* values, int count)
    {
        if (!afxComObjects.TryGetValue((int)self, out object o) || o is not FEMANAGERLib.NozzlePro server)
        {
            return -2147467261;
        }
        return server.Run(new ReadOnlySpan<double>(values, count).ToArray());
    }

    /// <summary>AtlUnadvise: the object's connection point for iid drops the cookie, reached as AtlAdvise reaches it.</summary>
    internal static int AtlUnadvise(IUnknown* pUnkCP, _GUID* iid, uint dw)
    {
        if (pUnkCP == null)
        {
            return -2147024809;
        }
        if (!afxComObjects.TryGetValue((int)pUnkCP, out object o) || o is not IAfxEventSource source)
        {
            return -2147467262;
        }
        return source.Unadvise(*(Guid*)iid, dw);
    }

    /// <summary>IDispEventSimpleImpl::DispEventUnadvise: the sink leaves the object; its cookie is unadvised again.</summary>
    internal static int DispEventUnadvise(ATL._IDispEvent* self, IUnknown* pUnk, _GUID* piid)
    {
        int hr = AtlUnadvise(pUnk, piid, *(uint*)((nint)self + 40));
        *(int*)((nint)self + 40) = -16843010;
        return hr;
    }

    /// <summary>The sink map of an ATL event sink (BEGIN_SINK_MAP … SINK_ENTRY_INFO), with its one entry.</summary>
    internal static void AtlSetSinkEntry(ATL.IDispEventSimpleImpl* sink, int dispId, delegate*<ATL.IDispEventSimpleImpl*, int, void> handler)
    {
        atlSinkMaps[(int)sink] = new AtlSinkEntry { DispId = dispId, Handler = handler };
    }

    /// <summary>IDispatch::Invoke of an ATL event sink: the handler of its map for the dispid; DISP_E_MEMBERNOTFOUND else.</summary>
    internal static int AtlSinkInvoke(IUnknown* sink, int dispId, int arg)
    {
        if (!atlSinkMaps.TryGetValue((int)sink, out AtlSinkEntry e) || e.DispId != dispId)
        {
            return -2147352573;
        }
        e.Handler((ATL.IDispEventSimpleImpl*)sink, arg);
        return 0;
    }
}
