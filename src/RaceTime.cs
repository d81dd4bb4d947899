/// <summary>
/// Counts race time in ticks that roll into seconds, one tick per updateRaceTime call. Marker
/// stamps are kept as tick counts, and setTimeFinish later turns them into seconds from marker to
/// finish and hands out ranks in finishing order; zero marks an unset horse value.
/// </summary>
public class RaceTime
{
	private int _milliseconds;
	private int _seconds;
	public byte FPS{
		get { return _FPS; } 
		set{ _FPS = value; } 
	}
	public byte halfFPS{
		get { return _halfFPS; } 
		set{ _halfFPS = value; } 
	}
	private byte _FPS = 30;
	private byte _halfFPS = 15;
	public int milliseconds
	{
		get {return _milliseconds;}
		set{ _milliseconds = value; } 
	}
	public int seconds
	{
		
		get { return _seconds; } 
		set{ _seconds = value ; } 
	}
	/// <summary>
	/// Next rank to hand out; resetTime does not restore it.
	/// </summary>
	private int rankingCount = 1;
	
	public RaceTime ()
	{
	}
	public void updateRaceTime()
	{
		this.milliseconds += 1;
		if (this.milliseconds >= this.FPS) 
		{
			this.milliseconds = 0;
			this.seconds += 1;
		}
	}
	public void resetTime()
	{
		this.milliseconds = 0 ;
		this.seconds = 0 ;
	}
	public void setTime3F(RaceHorse h)
	{
		// Zero means unstamped, so only the first pass counts; 2 s and 5 ticks stores 65.
		if (h.timeAt3F == 0) {
			h.timeAt3F = (this.seconds*30.0f + this.milliseconds);
		}
	}
	public void setTime4F(RaceHorse h)
	{

		if (h.timeAt4F == 0) {
			h.timeAt4F = (this.seconds*30.0f + this.milliseconds);
		}
	}
	
	public void setTimeFinish(RaceHorse h)
	{
		int nowtime = (this.seconds*30 + this.milliseconds);
		if (h.finishTime == 0) {
			// Elapsed seconds since the marker: now 300, stamp 120 gives (300 - 120) / 30 = 6.
			h.timeAt4F = ((float)nowtime - h.timeAt4F) / this._FPS;
			h.timeAt3F = ((float)nowtime - h.timeAt3F) / this._FPS;
			h.finishTime = (float)nowtime / (float)this._FPS;
			h.finishRank = this.rankingCount;
			this.rankingCount ++;
			
		}
		
	}
	
	public void debugSetTimePass5F(RaceHorse h)
	{
		if (h.debugTimePass5F == 0)
		{
			h.debugTimePass5F = (this.seconds*30.0f + this.milliseconds) ;
		}
	}
	
	public float currentTime()
	{
		float ret = 0.0f;
		ret = this.seconds;
		// With 3 s and 15 ticks this returns 3.5.
		ret += ((float)1*this.milliseconds / 30.0f);
		return ret;
	}
}
