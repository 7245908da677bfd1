namespace IBM.Data.U2.Unirpc
{
	/// <summary>
	/// Argument indexes and the -1 marker used by the RPC connection.
	/// </summary>
	internal sealed class UniRPCConstant
	{
		internal const int MINUS_ONE = -1;
		internal const int INDEX_0 = 0;
		internal const int INDEX_1 = 1;
		internal const int INDEX_2 = 2;
		private UniRPCConstant(){}
	}

	/// <summary>
	/// Converts between packet bytes and characters one byte per character.
	/// </summary>
	internal sealed class UniSupportClass
	{
		private UniSupportClass(){}

		public static char[] ToCharArray(byte[] aBytes)
		{
			char[] tChars = new char[aBytes.Length];
			for (int i = 0; i < aBytes.Length; i++)
			{
				tChars[i] = (char)aBytes[i];
			}
			return tChars;
		}

		public static byte[] ToByteArray(string aString)
		{
			byte[] tBytes = new byte[aString.Length];
			for (int i = 0; i < aString.Length; i++)
			{
				tBytes[i] = (byte)(aString[i] & 0xFF);
			}
			return tBytes;
		}
	}
}
