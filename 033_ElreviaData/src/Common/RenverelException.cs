namespace Elrevia.Data.Common
{
	using System;
	using System.Runtime.Serialization;
	using System.Text;

	/// <summary>
	/// The exception the provider and its drivers throw; the message is the driver's own text or
	/// one from RenverelResources.
	/// </summary>
	[Serializable]
	public class RenverelException : Exception
	{
		public RenverelException() : base() {}
		public RenverelException(string message) : base(message) {}
		public RenverelException(string message, Exception inner) : base(message, inner) {}
		protected RenverelException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	public class RenverelError
	{
		public enum ErrCodes
		{
			MD_SUCCESS = 0
		}
	}

	/// <summary>
	/// Status codes of the driver calls, and the check that turns a failing one into a
	/// RenverelException carrying the driver's message.
	/// </summary>
	public class RenverelErrorCode
	{
		public const int RENVEREL_SOK = 0;

		public static void RenverelCheck(ISQLConnection conn, int status)
		{
			if (status == RENVEREL_SOK) return;
			StringBuilder msg = new StringBuilder(1024);
			conn.GetErrorMessage(ref msg);
			Raise(msg, status);
		}

		public static void RenverelCheck(ISQLCommand command, int status)
		{
			if (status == RENVEREL_SOK) return;
			StringBuilder msg = new StringBuilder(1024);
			command.GetErrorMessage(ref msg);
			Raise(msg, status);
		}

		public static void RenverelCheck(ISQLCursor cursor, int status)
		{
			if (status == RENVEREL_SOK) return;
			StringBuilder msg = new StringBuilder(1024);
			cursor.GetErrorMessage(ref msg);
			Raise(msg, status);
		}

		private static void Raise(StringBuilder msg, int status)
		{
			if (msg == null || msg.Length == 0)
				throw new RenverelException(String.Format(RenverelResources.GetString("DriverError"), status));
			throw new RenverelException(msg.ToString());
		}
	}
}
