/*
 * Holds one alchemy pot's state as received in protobuf or JSON, and derives timing from it.
 * PotState wraps the raw potState int. GetLeftTime turns endTime into remaining seconds, and both
 * finish-cost methods build on that result. Complete recomputes and stores its flag on each read
 * while the pot is Idle or Metallurge.
 */
using System;
using ProtoBuf;
using CodeTitans.JSon;

//坩埚信息
[Serializable]
[ProtoContract]
[JSonSerializable]
public class AlchemyPotInfo
{
    [JSonMember]
    [ProtoMember(1)]
	public int id;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(2)]
	public int potState;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(3)]
    public long currentFormulation;
	[JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(4)]
    public int endTime;
    [ProtoMember(5)]
	[JSonMember(SuppressThrowWhenMissing=true)]
    public long[] memberIds;
	[JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(6)]
    public int successRatio;
	[JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(7)]
    public int criticalRatio;
	[JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(8)]
    public int duration;
	[JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(9)]
    public bool complete;
	/// <summary>
	/// Each read overwrites the stored complete field. Idle forces false. Metallurge compares
	/// endTime with the device clock when the connection is Local or the tutorial is running, and
	/// with server time otherwise. Any other state returns the stored value untouched.
	/// </summary>
	public bool Complete
	{
        get
        {
			if (PotState == AlchemyPotState.Idle)
			{
				complete = false;
			}
			else if (PotState == AlchemyPotState.Metallurge)
			{
				if (ServerTime.CPPTime2DateTime(endTime) > ((MonoSingleton<WWWConnect>.ins.State == E_ConnectionState.Local || Singleton<TutorialManager>.ins.IsInTutorial) ? DateTime.Now : ServerTime.Now))
					complete = false;
				else
					complete = true;
			}
			return complete;
        }
		set { complete = value; }
	}
    /// <summary>
    /// Rounds leftTime/6 up: 13 seconds gives 2 with remainder 1, so 3, while 12 gives exactly 2. A
    /// left time of 0 or -1 gives 0.
    /// </summary>
    public int GetFriendshipPointFinishAlchemy()
    {
        int leftTime = this.GetLeftTime();
        int needOneStepCount = leftTime / 6;
        if ((leftTime % 6) > 0)
            needOneStepCount++;
        return needOneStepCount;
    }
    /// <summary>
    /// Ceiling of the left seconds over alchemyAccelarateGold, e.g. 250 seconds with a divisor of
    /// 100 costs 3.
    /// </summary>
    public int GetGoldFinishAlchemy()
    {
        int leftTime = this.GetLeftTime();
        return (int)Math.Ceiling((float)leftTime / StaticConfigure.ins.playerAttr.alchemyAccelarateGold);
    }
    public AlchemyPotState PotState
    {
        get
        {
            return (AlchemyPotState)this.potState;
        }
        set
        {
            this.potState = (int)value;
        }
    }
    /// <summary>
    /// Returns 0 when Idle, seconds until endTime clamped at 0 when Metallurge, and -1 for any
    /// other state. Only a Local connection uses DateTime.Now here.
    /// </summary>
    public int GetLeftTime()
    {
        int leftTime = -1;
        if (PotState == AlchemyPotState.Idle)
        {
            leftTime = 0;
        }
        else if (PotState == AlchemyPotState.Metallurge)
        {
            E_ConnectionState connState = MonoSingleton<WWWConnect>.ins.State;
            DateTime nowTime = new DateTime();
            if (connState == E_ConnectionState.Local)
                nowTime = DateTime.Now;
            else
                nowTime = ServerTime.Now;
            leftTime = (int)(ServerTime.CPPTime2DateTime(endTime) - nowTime).TotalSeconds;
            if (leftTime < 0)
                leftTime = 0;
        }
        return leftTime;
    }
}

//炼成公式信息
public class FormulaInfo
{
	// 公式配置ID
	public int alchemyPotId;
}
