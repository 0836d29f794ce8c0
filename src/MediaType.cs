using UnityEngine;

/// <summary>
/// Codes are strings, so compare them as strings rather than as integers.
/// </summary>
public class MediaType 
{
	/// <summary>
	/// 单机游戏
	/// </summary>
	public const string INDEPENDENT = "1";

	/// <summary>
	/// 全年龄
	/// </summary>
	public const string ALL_AGE = "2";
	
	/// <summary>
	/// 单年龄
	/// </summary>
	public const string ONE_AGE = "3";
}
