/*
 * Tests whether the reported language is "zh", and converts between PCTime and fractional hours
 * for PCTime's float operators.
 */
using Talmenix.ParentCenter.Core;
using UnityEngine;

namespace Talmenix.ParentCenter
{
	public static class ParentCenterUtility {
		public static bool IsSupportLanguage()
		{
			string curLanguage = BabySystem.GetLanguage();
			if(curLanguage == "zh")
			{
				return true;
			}
			return false;
		}
		#region PCTime
		public static float TimeToNumber(int hour,int miniute,int second)
		{
			float number = (second / 60.0f + miniute) / 60.0f + hour;
			return number;
		}
		public static float TimeToNumber(PCTime time)
		{
			return TimeToNumber(time.Hour,time.Minute,time.Second);
		}
		/// <summary>
		/// Truncates to hours and minutes and rounds the seconds, so 1.5 gives 1:30:00. A second
		/// that rounds up to 60 is carried into the minutes by the PCTime constructor.
		/// </summary>
		public static PCTime NumberToTime(float time)
		{
			int hour = (int)time;
			float minite = (time - hour) * 60;
			int m = (int)minite;

			float miniteToSecond = (minite - m) * 60;
			int s = Mathf.RoundToInt(miniteToSecond);
			return new PCTime(hour,m,s);
		}
		#endregion
	}
}
