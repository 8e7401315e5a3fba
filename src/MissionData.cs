/// <summary>
/// Static mission and target kinds with counters, readable and writable anywhere without an
/// instance.
/// </summary>
public class MissionData{
	public enum MissionType{
		NONE,SHOOT,TIMER
	}
	static public MissionType m_type {get;set;}
	static public int mCount=0;
	public enum TargetType{
		CLEAR,BUG,STAR
	}
	static public TargetType t_type {get;set;}

	static public int tCount;
	static public int getCount;
}
