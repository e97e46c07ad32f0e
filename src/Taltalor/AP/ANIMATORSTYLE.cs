namespace Taltalor.AP
{
	/// <summary>
	/// 动物类型
	/// Animals connect animator style.
	/// </summary>
	public enum ANIMATORSTYLE
	{
		fourlegged,// 四足
		flying,    // 飞行
		bipedal,   // 两足
		human,     // 人形
	}

}
