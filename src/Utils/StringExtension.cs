using System.Text.Json;

namespace Utils
{
	public static class StringExtension
	{
		/// <summary>
		/// Turns the escapes of a JSON string body (\" \\ \/ \n \uXXXX ...) back into the characters.
		/// </summary>
		public static string jsonUnescape(this string s)
		{
			return JsonSerializer.Deserialize<string>("\"" + s + "\"");
		}
	}
}
