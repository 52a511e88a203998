using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 决战圣剑处理
	/// </summary>
	public class GameEffectFish1502 : GameEffectBossBase
	{
	}
}
