/*
 * Exception whose ToString puts a fixed not-initialized notice before its message.
 */
using System;


namespace Talmenix.ParentCenter.Core
{
	public class UnInitializedException :Exception
	{
		public UnInitializedException(string message):base(message)
		{ }
		public override string ToString()
		{
			return "The Module you trying to used are not initialize!:" + Message;
		}
	}
}
