using System;

namespace DorviFen.Server.Service.Helper
{
	/// <summary>
	/// Service extensions.
	/// </summary>
	public static class ServiceExtensions
	{
		/// <summary>
		/// Parses the int id.
		/// </summary>
		/// <returns>The int id.</returns>
		/// <param name="id">Identifier.</param>
		public static int? ToInt(this string id)
		{
			// TryParse returns false for null, empty or out-of-range text, so this yields null
			// instead of throwing; "2147483648" gives null.
			int result;
			if(!Int32.TryParse(id, out result))
			{
				return null;
			}

			return result;
		}

		/// <summary>
		/// Parses the byte id.
		/// </summary>
		/// <returns>The byte id.</returns>
		/// <param name="id">Identifier.</param>
		public static byte? ToByte(this string id)
		{
			// Byte accepts only 0 to 255, so "256" or "-1" gives null.
			byte result;
			if(!Byte.TryParse(id, out result))
			{
				return null;
			}
			
			return result;
		}

		/// <summary>
		/// Parses the GUID id.
		/// </summary>
		/// <returns>The GUID id.</returns>
		/// <param name="id">Identifier.</param>
		public static Guid? ToGuid(this string id)
		{
			// Any text Guid.TryParse rejects, null included, gives null.
			Guid result;
			if(!Guid.TryParse(id, out result))
			{
				return null;
			}

			return result;
		}
	}
}
