/*
 * Holds hours, minutes and seconds as separate fields, with hours never wrapped. Values come from
 * the normalizing constructor, Parse, a DateTime, or a fractional-hour float via
 * ParentCenterUtility. They go out as unit-suffixed text, a pattern-formatted string, whole
 * minutes or that float. Arithmetic carries and borrows between the fields, and comparisons order
 * by hour, then minute, then second.
 */
namespace Talmenix.ParentCenter.Core
{
	using Talmenix.ParentCenter;

	using System;
	using System.Text.RegularExpressions;
	using UnityEngine;

	[Serializable]
	public struct PCTime 
	{
		public int Hour;
		public int Minute;
		public int Second;

		/// <summary>
		/// Carries seconds into minutes and minutes into hours, but never wraps hours: (1, 59, 125)
		/// gives s=5, m=61, h=2, so 2:01:05.
		/// </summary>
		public PCTime(int hour,int minute,int second)
		{
			int s = second % 60;
			int m = second / 60 + minute;
			int h = m / 60 + hour;
			this.Hour = h;
			this.Minute = m % 60;
			this.Second = s;
		}
		public PCTime(DateTime date):this(date.Hour,date.Minute,date.Second)
		{}

		/// <summary>
		/// Missing minute or second parts default to zero, and the constructor normalizes them, so
		/// "0:90" becomes 1:30:00. An empty or non-numeric part makes Convert.ToInt32 throw.
		/// </summary>
		public static PCTime Parse(string time)
		{
			string[] tempString = time.Split(':');
			if(tempString == null) return new PCTime();
			if(tempString.Length <= 0) return new PCTime();
			int hour = Convert.ToInt32(tempString[0]);
			int minute = 0;
			int second = 0;
			if(tempString.Length >= 2)
			{
				minute = Convert.ToInt32(tempString[1]);
			}	
			if(tempString.Length >= 3)
			{
				second = Convert.ToInt32(tempString[2]);
			}
			return new PCTime(hour,minute,second);
		}

		/// <summary>
		/// Joins only the non-zero fields, each with its unit suffix, so 1:05:00 gives "1小时5分钟" and
		/// an all-zero time gives an empty string.
		/// </summary>
		public override string ToString()
		{
			string s = Hour >= 1 ? Hour.ToString() + "小时" :string.Empty;
			string m = Minute >= 1 ? Minute.ToString() + "分钟" : string.Empty;
			string se = Second >= 1 ? Second.ToString() + "秒" : string.Empty;
			return s + m + se;
		}

		/// <summary>
		/// Case-sensitive runs of H, M and S become the field padded with zeros to the run's
		/// length: 3:07:09 with "HH:MM:SS" gives "03:07:09".
		/// </summary>
		public string ToString(string format)
		{
			format = Format(Hour,"(H+)",format);
			format = Format(Minute,"(M+)",format);
			format = Format(Second,"(S+)",format);
			return format;
		}
		/// <summary>
		/// Seconds are dropped, not rounded.
		/// </summary>
		public int ToMinute()
		{
			return this.Hour * 60 + this.Minute;
		}
		#region private
		/// <summary>
		/// The pad width comes from the first match only, and every match gets that text. PadLeft
		/// never truncates, so hour 100 under "H" stays "100".
		/// </summary>
		private string Format(int v,string regv,string input)
		{
			Regex r = new Regex(regv);
			if (r.IsMatch(input))
			{
				int n = r.Match(input).Groups[0].Value.Length;

				input = r.Replace(input, v.ToString().PadLeft(n, '0'));
			}

			return input;
		}   
		#endregion
		#region operators
		public static implicit operator float(PCTime time)
		{
			return ParentCenterUtility.TimeToNumber(time);
		}
		public static explicit operator PCTime (float number)
		{
			return ParentCenterUtility.NumberToTime(number);
		}

		public static explicit operator PCTime(DateTime date)
		{
			return new PCTime(date.Hour,date.Minute,date.Second);
		}

		/// <summary>
		/// Borrows when a field goes negative: 1:00:10 - 0:30:20 gives 0:29:50. If time2 is later,
		/// the hour comes out negative.
		/// </summary>
		public static PCTime operator -(PCTime time1,PCTime time2)
		{
			int s = time1.Second - time2.Second;
			int m = time1.Minute - time2.Minute;
			int h = time1.Hour - time2.Hour;
			if(s < 0)
			{
				s = 60 + s;
				m--;
			}
			if(m < 0)
			{
				m = 60 + m;
				h--;
			}
			return new PCTime(h,m,s);
		}
		/// <summary>
		/// The carries assume fields in 0-59. For example, 0:50:40 + 0:20:30 gives s=70→10 with one
		/// minute carried, then m=71→11 with one hour carried, so 1:11:10.
		/// </summary>
		public static PCTime operator +(PCTime time1,PCTime time2)
		{
			int s = time1.Second + time2.Second;
			int m = time1.Minute;
			int h = time1.Hour;

			if(s >= 60)
			{
				s -= 60;
				m += 1;
			}
			m += time2.Minute;
			if(m >= 60)
			{
				m -= 60;
				h += 1;
			}
			h += time2.Hour;
			return new PCTime(h,m,s);
		}
		public static bool operator>  (PCTime time1,PCTime time2)
		{
			if(time1.Hour > time2.Hour)
			{
				return true;
			}else if (time1.Hour < time2.Hour)
			{
				return false;
			}
			else
			{
				if(time1.Minute > time2.Minute)
				{
					return true;
				}else if (time1.Minute < time2.Minute)
				{
					return false;
				}
				else
				{
					if(time1.Second > time2.Second)
					{
						return true;
					}
				}
			}
			return false;
		}
		public static bool operator<(PCTime time1, PCTime time2)
		{
			if (time1.Hour < time2.Hour)
			{
				return true;
			}
			else if (time1.Hour > time2.Hour)
			{
				return false;
			}
			else
			{
				if (time1.Minute < time2.Minute)
				{
					return true;
				}
				else if (time1.Minute > time2.Minute)
				{
					return false;
				}
				else
				{
					if (time1.Second < time2.Second)
					{
						return true;
					}
				}
			}
			return false;
		}
		public static bool operator ==(PCTime time1,PCTime time2)
		{
			if(time1.Hour == time2.Hour && time1.Minute == time2.Minute && time1.Second == time2.Second)
			{
				return true;
			}
			return false;
		}
		public static bool operator !=(PCTime time1,PCTime time2)
		{
			if(time1.Hour != time2.Hour)
			{
				return true;
			}
			if(time1.Minute != time2.Minute)
				return true;
			if(time1.Second != time2.Second)
				return true;
			return false;
		}

		/// <summary>
		/// &gt;= and &lt;= are defined as the negations of &lt; and &gt;.
		/// </summary>
		public static bool operator>=(PCTime time1,PCTime time2)
		{
			if (time1 < time2)
			{
				return false;
			}
			return true;
		}
		public static bool operator<=(PCTime time1, PCTime time2)
		{
			if (time1 > time2)
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}
