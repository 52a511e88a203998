/*
 * Describes one fish entering a wave: resource and instance ids, path, timing and whether it
 * belongs to the last wave.
 */
namespace Fish
{
public class FishWave
{
	public int fishResId;
	public int fishId;
	public int pathId;
	public double enterTime;    //进入时间
	public double frozenTime;	//多长时间被冻结
	public bool isLastWave;

	public FishWave(int fishResId, int fishId, int pathId, double enterTime, double frozenTime,
		bool isLastWave)
	{
		this.fishResId = fishResId;
		this.fishId = fishId;
		this.pathId = pathId;
		this.enterTime = enterTime;
		this.frozenTime = frozenTime;
		this.isLastWave = isLastWave;
	}
}
}
