/*
 * Exception raised for null GraphObject arguments and passed to response handlers when a request
 * fails.
 */
using System;

namespace Norvivia.Exceptions
{
	public class FacebookException : Exception
	{
		public FacebookException() {
		}

		public FacebookException(string message) : base(message){
		}
	}
}
