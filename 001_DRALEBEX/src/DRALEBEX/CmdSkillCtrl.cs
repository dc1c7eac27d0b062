/*
 * Defines skill-control states and a command holding a caster, aim angle, skill slot, ratio and
 * control state, which Encode packs into five bytes and Decode unpacks. The two must keep the same
 * bit layout: caster and message type share byte 0, ratio and drag flag share byte 1, the angle
 * takes two bytes, and slot and state share the last byte. SkillID and IsAICtrl are not written,
 * so SkillIndex2ID rebuilds SkillID from the caster's skill list.
 */
using System.IO;

namespace DRALEBEX
{
public class E_CmdSkillCtrlState
{
	public const byte DOWN = 0;
	public const byte UP = 1;
	public const byte MOVE = 2;
	public const byte CANCEL = 3;
	public const byte STOP = 4;
	public const byte DOWN_TO_UP = 5;
	public const byte NONE = 128;
	
	/// <summary>
	/// Only DOWN, UP, MOVE and CANCEL get their own names; STOP, DOWN_TO_UP and any other value
	/// print as NONE.
	/// </summary>
	public static string State(byte i)
	{
	 	switch(i)
		{
			case DOWN:   return "DOWN";
			case UP:     return "UP";
			case MOVE:   return "MOVE";
			case CANCEL: return "CANCEL";
			default:     return "NONE";
		}
	}
}

public class CmdSkillCtrl:ICmdEncodable 
{
    public int    Caster;
	public ushort MsgType = 5;
    public short  Angle;
    public int    SkillID;
	public byte   SkillIndex;
	public byte   Ratio;
	public byte   CtrlState = E_CmdSkillCtrlState.NONE;


	/// <summary>
	/// Only its lowest bit survives Encode, as the top bit of byte 1.
	/// </summary>
	public byte DragState = 0;

	public bool IsAICtrl = false;

    /// <summary>
    /// Compares seven fields but not DragState or IsAICtrl, so commands differing only in drag
    /// state still match; Equals also checks DragState.
    /// </summary>
    public bool Matched(CmdSkillCtrl cmd)
    {
        bool result = false;
        if (Caster != cmd.Caster) { }
        else if (MsgType != cmd.MsgType) { }
        else if (Angle != cmd.Angle) { }
        else if (SkillID != cmd.SkillID) { }
		else if (SkillIndex!= cmd.SkillIndex){ }
        else if (Ratio !=cmd.Ratio) { }
        else if (CtrlState !=cmd.CtrlState ) { }
        else result = true;
        return result;
    }

    public string DebugInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("CmdSkillCtrl:");
        sb.Append("CtrlState:").Append(E_CmdSkillCtrlState.State(CtrlState)).Append(" ");
        sb.Append("Ratio:").Append(Ratio).Append(" ");
        sb.Append("Angle:").Append(Angle).Append(" ");
        sb.Append("Caster:").Append(Caster).Append(" ");
        sb.Append("MsgType:").Append(MsgType).Append(" ");
        sb.Append("SkillID:").Append(SkillID).Append(" ");
        sb.Append("SkillIndex:").Append(SkillIndex).Append(" ");
        return sb.ToString();
    }

    private static readonly LFixed _001 = Fix.ToFix(0.01);
    public LFixed RatioF
    {
        // Ratio is a percentage: Ratio 50 gives 50 × 0.01 = 0.5.
        get { return DRALEBEX.Fix.ToFix(Ratio)*_001; }
        // Setting 0.5 divides to 50 and rounds; only values 0–127 survive Encode.
        set { Ratio = (byte)(value / _001).round; }
    }

    public void CopyTo(CmdSkillCtrl cmd)
    {
        cmd.Caster = Caster;
        cmd.MsgType = MsgType;
        cmd.Angle = Angle;
        cmd.SkillID = SkillID;
        cmd.SkillIndex = SkillIndex;
        cmd.Ratio = Ratio;
        cmd.CtrlState = CtrlState;
	    cmd.DragState = DragState;
    }

    public bool Equals(CmdSkillCtrl cmd)
    {
        if (cmd.Caster != Caster) { return false; }
        if (cmd.MsgType != MsgType) { return false; }
        if (cmd.Angle != Angle) { return false; }
        if (cmd.SkillID != SkillID) { return false; }
        if (cmd.SkillIndex != SkillIndex) { return false; }
        if (cmd.Ratio != Ratio) { return false; }
        if (cmd.CtrlState != CtrlState) { return false; }
        if (cmd.DragState != DragState) { return false; }
        return true;
    }

    /// <summary>
    /// True when angle or ratio changed; other fields are ignored.
    /// </summary>
    public bool Moved(CmdSkillCtrl cmd)
    {
        if (Angle != cmd.Angle) { return true; }
        if (Ratio != cmd.Ratio) { return true; }
        return false;
    }
    
    public void CopyFrom(CmdSkillCtrl cmd)
    {
        this.Caster = cmd.Caster;
        this.MsgType = cmd.MsgType;
        this.Angle = cmd.Angle;
        this.SkillID = cmd.SkillID;
        this.SkillIndex = cmd.SkillIndex;
        this.Ratio = cmd.Ratio;
        this.CtrlState = cmd.CtrlState;
	    this.DragState = cmd.DragState;
    }
    
	public int Decode(BinaryReader In)
	{
        ///@ byte 0
        byte t = In.ReadByte();
        // Example: byte 0x53 gives Caster 3 and MsgType 5.
        Caster = t & (0x0F);
        MsgType =(ushort)(t >> 4);
        
        ///@ byte 1
        t = In.ReadByte();
        // Example: byte 178 gives Ratio 50 and DragState 1.
        Ratio =(byte)(t & (0x7F));
        DragState = (byte)(t >> (7));
        
        Angle = In.ReadInt16();

        t = In.ReadByte();
        SkillIndex =(byte)(t & (0x0F));
        CtrlState =(byte)(t >> (4));

        return 14;
	}
	

	
	public void Encode(BinaryWriter Out)
	{
        byte t = 0;
        // Caster must fit the low four bits and MsgType the high four, as Decode masks them apart:
        // Caster 3, MsgType 5 writes 0x53.
        t += (byte)(Caster);
        t += (byte)(MsgType << 4);
        Out.Write(t);

        t = 0;
        t += Ratio;
        // Ratio must stay below 128 because bit 7 holds the drag flag.
        t += (byte)(DragState << 7);
        Out.Write(t);

        // Written as two little-endian bytes, matching ReadInt16 in Decode.
        Out.Write(Angle);

        t = 0;
        t += SkillIndex;
        t += (byte)(CtrlState << 4);
        Out.Write(t);
	}

    /// <summary>
    /// if player ctrl, change skillindex to skillId
    /// </summary>
    public void SkillIndex2ID()
    {
        var heros = KernalCache.Instance.EntitiesManager.Heros;
        KernalEntity entity = null;
        // An unknown caster leaves SkillID unchanged.
        if (!heros.TryGetValue(Caster, out entity))
            return;
        var skillinfo = entity.Model.SkillStatusInfo.mSkillInfos;
        // SkillIndex indexes the caster's skill info list directly.
        SkillID = skillinfo[SkillIndex].SkillID;
    }

    public void Reset() 
	{ 
		Caster = 0;
		Angle = 0;
		SkillID = 0;
		Ratio = 0;
		DragState = 0;
		CtrlState = E_CmdSkillCtrlState.NONE;
		IsAICtrl = false;
	}
}
}
