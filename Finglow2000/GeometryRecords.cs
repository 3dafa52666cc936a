using System.Runtime.InteropServices;

/// <summary>
/// Vessel-wide geometry constants: caller codes, units flag, pi multiples, mass and volume factors, rounding steps.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 112)]
internal unsafe struct F23DGeometryData
{
	[FieldOffset(6)] public ushort GeometryUnit;
}

/// <summary>
/// Cylindrical shell: input mode, field handles, diameters, thickness, locations, length, volume and weight.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 144)]
internal unsafe struct F23DGeometryShell
{
	[FieldOffset(12)] public ushort DoId;
	[FieldOffset(14)] public ushort DiId;
	[FieldOffset(16)] public ushort TId;
	[FieldOffset(24)] public double Do;
	[FieldOffset(32)] public double Di;
	[FieldOffset(40)] public double T;
	[FieldOffset(64)] public double Length;
	[FieldOffset(112)] public double DeltaRTS;
	[FieldOffset(120)] public double tubeSheetOD;
	[FieldOffset(128)] public double pribundleOTL;
}

/// <summary>
/// Dished head: shape type, handles, totals, and its straight flange shell at +40.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 188)]
internal unsafe struct F23DGeometryHead
{
	[FieldOffset(0)] public ushort type;
	[FieldOffset(4)] public ushort ratioId;
	[FieldOffset(6)] public ushort knuckleId;
	// Crown radius of a torispherical head, or Di / (2 h) of an ellipsoidal one; knuckle radius.
	[FieldOffset(8)] public double crown;
	[FieldOffset(16)] public double knuckle;
	[FieldOffset(40)] public F23DGeometryShell shell;
}

/// <summary>
/// Cone: configuration bits (knuckles, type) and three shells at +96, +296 and +496.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 964)]
internal unsafe struct F23DGeometryCone
{
	[FieldOffset(0)] public ushort conf;
	// Half apex angle (degrees) and the inside diameter at the small end; the cone's own shell
	// at +296 holds the inside diameter at the large end and the thickness.
	[FieldOffset(8)] public double alpha;
	[FieldOffset(16)] public double DiSmall;
	[FieldOffset(296)] public F23DGeometryShell body;
}

/// <summary>
/// Flange hub: position at +8 and its shell at +16.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 160)]
internal unsafe struct F23DGeometryHub
{
}

/// <summary>
/// Flat ring (annulus): estimate mode, field handles of Do, Di, W and T, and their values.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 120)]
internal unsafe struct F23DGeometryAnnulus
{
	[StructLayout(LayoutKind.Explicit, Size = 2)]
	internal struct EstData
	{
		[FieldOffset(0)] public ushort Nseg;
	}

	[FieldOffset(0)] public EstData Est;
	[FieldOffset(4)] public ushort Part;
	[FieldOffset(6)] public ushort Chapter;
	[FieldOffset(8)] public ushort SubPart;
	[FieldOffset(10)] public ushort EditBoxId;
	[FieldOffset(16)] public double Do;
	[FieldOffset(24)] public double Di;
	[FieldOffset(32)] public double T;
	[FieldOffset(40)] public double W;
}

/// <summary>
/// Tolerances and corrosion reductions: option bits, four field handles and their values.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct F23DGeometryTolCor
{
	[FieldOffset(0)] public ushort u;
	[FieldOffset(16)] public double TubewallExtPrOut;
}

/// <summary>
/// Nozzle geometry (read through raw offsets only).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 7952)]
internal unsafe struct F23DGeometryNoz
{
}

/// <summary>
/// Per-side nozzle working data; two blocks lie one after the other.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2040)]
internal unsafe struct NozlDat
{
}

/// <summary>
/// Combined nozzle load case data: test case, flags, pressure, stresses and field handles.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 448)]
internal unsafe struct CombinedDat
{
}

/// <summary>
/// One flange (528 bytes): style words, facing at +40, hub at +368 and its shell at +384.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 528)]
internal unsafe struct F23Dflange
{
}

/// <summary>
/// Flange set: header words, two flanges at +48 and +576, and the ring shell at +1104.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1248)]
internal unsafe struct F23DflangeS
{
}

/// <summary>
/// Tubesheet: mounting and status words, thicknesses, extension reductions and facing deductions.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct F23Dtubesheet
{
	[StructLayout(LayoutKind.Explicit, Size = 2)]
	internal struct TypeData
	{
		[FieldOffset(0)] public ushort type;
	}

	[StructLayout(LayoutKind.Explicit, Size = 2)]
	internal struct MatlData
	{
		[FieldOffset(0)] public ushort TVPA;
	}

	[StructLayout(LayoutKind.Explicit, Size = 8)]
	internal struct BoltData
	{
		[FieldOffset(0)] public double corrDet;
	}

	/// <summary>
	/// Channel and shell facings (adjacent, indexed by StatTS), then the thinning values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct DeductData
	{
		public F23Dfacing channel;
		public F23Dfacing shell;
		public double Detube;
		public double AddSupMat;
		public BoltData bolt;
	}

	[FieldOffset(0)] public ushort Status;
	[FieldOffset(2)] public ushort Mounted;
	[FieldOffset(4)] public ushort SkOutIn;
	[FieldOffset(6)] public ushort bBolted;
	[FieldOffset(8)] public ushort tHType;
	[FieldOffset(10)] public TypeData pTubesheet;
	[FieldOffset(12)] public MatlData matl;
	[FieldOffset(16)] public double t;
	[FieldOffset(24)] public double reducThkEF;
	[FieldOffset(32)] public double reducThkNEF;
	[FieldOffset(40)] public double MatBelowOtl;
	[FieldOffset(48)] public double DiaMax;
	[FieldOffset(56)] public double TubewallExtRingOut;
	[FieldOffset(64)] public F23DGeometryTolCor RedExt;
	[FieldOffset(112)] public DeductData deduct;
}

/// <summary>
/// Tube bundle: tube count rule, reference type, lengths, expansion length and the tube shell.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 200)]
internal unsafe struct F23DtubeBundle
{
	[StructLayout(LayoutKind.Explicit, Size = 2)]
	internal struct RefData
	{
		[FieldOffset(0)] public ushort type;
	}

	[FieldOffset(0)] public ushort TubeNumAlgo;
	[FieldOffset(2)] public RefData @ref;
	[FieldOffset(8)] public double Ds;
	[FieldOffset(16)] public double To;
	[FieldOffset(24)] public double Ps;
	[FieldOffset(32)] public double Tts;
	[FieldOffset(40)] public double Tl;
	[FieldOffset(48)] public double Yprime;
	[FieldOffset(56)] public F23DGeometryShell Tadj;
}

/// <summary>
/// Line-element solver results: 10 rows of 12 rods of 2 doubles (membrane, membrane plus bending),
/// the allowables, warning and output handle of the check at +1920, rod count at +2236.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2240)]
internal unsafe struct F23FSEData
{
	// Allowables of the folded rows: row 8 (load cases 0-3) then row 9 (cases 4-7), each for the
	// membrane value and the membrane plus bending value of a rod.
	[FieldOffset(1920)] public fixed double Allow[4];
	[FieldOffset(1952)] public ushort wStress;
	[FieldOffset(1954)] public ushort pStress;
}

/// <summary>
/// Variable exchanger geometry used by calc_Fq (read through raw offsets only).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 680)]
internal unsafe struct E2kVariExchanger
{
}

namespace TEMA_Engine_Interface_Library
{
	/// <summary>
	/// Side of a stationary tubesheet; indexes the adjacent deduct.channel / deduct.shell facings.
	/// </summary>
	internal enum StatTS
	{
		channelSide = 0,
		shellSide = 1
	}

	/// <summary>
	/// Tube reference type of a bundle (bundle.ref.type).
	/// </summary>
	internal enum TubeType
	{
		OD,
		ID,
		MidMat,
		MidMatNomOD,
		HeightUsed,
		MidMatCalcOD,
		MidMatNomID,
		CHaxial
	}
}
