using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using Converter_Java.Program_Files.Main.Coding;
namespace Converter_Java.Program_Files.Main.Coding
{
	public static class VersionInfo
	{
		public const int VersionPrefixLength = 7; // The number of characters used to represent a version number at the start of the version log
		private static string versionLog = "";
		private static readonly string versionLogPage = EmbeddedStrings.VersionLogPage();
		public const string SupportPage = "support.html";
		private static string latestBuildDateText = "";
		private static System.DateTime latestBuildDate = System.DateTime.MinValue;
		/// <summary>
		/// Returns "" when both the first attempt and one retry two seconds later fail. Callers
		/// treat an empty result as unavailable. The client is disposed in finally on every path.
		/// </summary>
		private static string DownloadText(string url)
		{
			System.Net.WebClient client = new System.Net.WebClient();
			// With a proxy configured, the request carries the current user's credentials.
			if (! ReferenceEquals(client.Proxy, null))
			{
				client.UseDefaultCredentials = true;
			}
			try
			{
				return client.DownloadString(url);
			}
			catch
			{
				// wait 2 seconds and try again
				System.Threading.Thread.Sleep(2000);
				try
				{
					return client.DownloadString(url);
				}
				catch
				{
				}
			}
			finally
			{
				client.Dispose();
			}

			return "";
		}

		/// <summary>
		/// Any exception leaves the date fields as they were. With SkipOnlineCheck, the current
		/// time is used instead of a download.
		/// </summary>
		public static void RetrieveLatestBuildDate()
		{
			TraceLog.Write("+ retrieve latest build date");
			try
			{
				if (App.SkipOnlineCheck)
				{
					latestBuildDate = System.DateTime.Now;
					latestBuildDateText = System.DateTime.Now.ToLongDateString();
					return;
				}
				string page = DownloadText(SupportUrl);
				if (page.Length > 0)
				{
					int start = FindBuildDateStart(page, App.ProductName);
					if (start > -1)
					{
						// The date text runs from the end of the marker up to the next '.'.
						int end = page.IndexOf('.', start);
						if (end > -1)
						{
							string dateText = page.Substring(start, end - start);
							// On a failed parse, TryParse sets latestBuildDate to
							// DateTime.MinValue, but the raw text is still kept for display.
							if (System.DateTime.TryParse(dateText, out latestBuildDate))
							{
								latestBuildDateText = latestBuildDate.ToLongDateString();
							}
							else
							{
								latestBuildDateText = dateText;
							}
						}
					}
				}
				TraceLog.Write("- retrieve latest build date");
			}
			catch
			{
			}
		}

		/// <summary>
		/// A failed download leaves versionLog empty, so the next version query tries the download
		/// again.
		/// </summary>
		public static void LoadVersionLog()
		{
			versionLog = DownloadText(WebsiteUrl + "/" + versionLogPage);
		}

		public static string WebsiteUrl
		{
			get
			{
				return "https://www.converter-vendor.example";
			}
		}

		/// <summary>
		/// The first product flag that is set wins. No flag gives "".
		/// </summary>
		public static string OrderUrl
		{
			get
			{
				if (App.IsCPlusToCSharp)
				{
					return WebsiteUrl + "/order/order-cplus-to-csharp.html";
				}
				if (App.IsCPlusToJava)
				{
					return WebsiteUrl + "/order/order-cplus-to-java.html";
				}
				if (App.IsCPlusToVB)
				{
					return WebsiteUrl + "/order/order-cplus-to-vb.html";
				}
				if (App.IsCPlusToPython)
				{
					return WebsiteUrl + "/order/order-cplus-to-python.html";
				}
				if (App.IsCPlusToFoo)
				{
					return WebsiteUrl + "/order/order-cplus-to-foo.html";
				}
				if (App.IsCSharpToCPlus)
				{
					return WebsiteUrl + "/order/order-csharp-to-cplus.html";
				}
				if (App.IsCSharpToJava)
				{
					return WebsiteUrl + "/order/order-csharp-to-java.html";
				}
				if (App.IsCSharpToPython)
				{
					return WebsiteUrl + "/order/order-csharp-to-python.html";
				}
				if (App.IsCSharpToFoo)
				{
					return WebsiteUrl + "/order/order-csharp-to-foo.html";
				}
				if (App.IsInstantCSharp)
				{
					return WebsiteUrl + "/order/order-instant-csharp.html";
				}
				if (App.IsInstantVB)
				{
					return WebsiteUrl + "/order/order-instant-vb.html";
				}
				if (App.IsJavaToCPlus)
				{
					return WebsiteUrl + "/order/order-java-to-cplus.html";
				}
				if (App.IsJavaToCSharp)
				{
					return WebsiteUrl + "/order/order-java-to-csharp.html";
				}
				if (App.IsJavaToVB)
				{
					return WebsiteUrl + "/order/order-java-to-vb.html";
				}
				if (App.IsJavaToPython)
				{
					return WebsiteUrl + "/order/order-java-to-python.html";
				}
				if (App.IsJavaToFoo)
				{
					return WebsiteUrl + "/order/order-java-to-foo.html";
				}
				if (App.IsVBToCPlus)
				{
					return WebsiteUrl + "/order/order-vb-to-cplus.html";
				}
				if (App.IsVBToJava)
				{
					return WebsiteUrl + "/order/order-vb-to-java.html";
				}

				return "";
			}
		}

		/// <summary>
		/// The first product flag that is set wins. No flag gives "".
		/// </summary>
		public static string DownloadUrl
		{
			get
			{
				if (App.IsCPlusToCSharp)
				{
					return WebsiteUrl + "/download-cplus-to-csharp-converter.html";
				}
				if (App.IsCPlusToJava)
				{
					return WebsiteUrl + "/download-cplus-to-java-converter.html";
				}
				if (App.IsCPlusToVB)
				{
					return WebsiteUrl + "/download-cplus-to-vb-converter.html";
				}
				if (App.IsCPlusToPython)
				{
					return WebsiteUrl + "/download-cplus-to-python-converter.html";
				}
				if (App.IsCPlusToFoo)
				{
					return WebsiteUrl + "/download-cplus-to-foo-converter.html";
				}
				if (App.IsCSharpToCPlus)
				{
					return WebsiteUrl + "/download-csharp-to-cplus-converter.html";
				}
				if (App.IsCSharpToJava)
				{
					return WebsiteUrl + "/download-csharp-to-java-converter.html";
				}
				if (App.IsCSharpToPython)
				{
					return WebsiteUrl + "/download-csharp-to-python-converter.html";
				}
				if (App.IsCSharpToFoo)
				{
					return WebsiteUrl + "/download-csharp-to-foo-converter.html";
				}
				if (App.IsInstantCSharp)
				{
					return WebsiteUrl + "/download-instant-csharp.html";
				}
				if (App.IsInstantVB)
				{
					return WebsiteUrl + "/download-instant-vb.html";
				}
				if (App.IsJavaToCPlus)
				{
					return WebsiteUrl + "/download/java-to-cplus-converter.html";
				}
				if (App.IsJavaToCSharp)
				{
					return WebsiteUrl + "/download-java-to-csharp-converter.html";
				}
				if (App.IsJavaToVB)
				{
					return WebsiteUrl + "/download-java-to-vb-converter.html";
				}
				if (App.IsJavaToPython)
				{
					return WebsiteUrl + "/download-java-to-python-converter.html";
				}
				if (App.IsJavaToFoo)
				{
					return WebsiteUrl + "/download-java-to-foo-converter.html";
				}
				if (App.IsVBToCPlus)
				{
					return WebsiteUrl + "/download-vb-to-cplus-converter.html";
				}
				if (App.IsVBToJava)
				{
					return WebsiteUrl + "/download-vb-to-java-converter.html";
				}

				return "";
			}
		}

		public static string SupportUrl
		{
			get
			{
				return WebsiteUrl + "/support.html";
			}
		}

		public static string ContactEmail
		{
			get
			{
				return "mailto:info@converter-vendor.example";
			}
		}

		public static string LatestBuildDateText
		{
			get
			{
				return latestBuildDateText;
			}
		}

		public static System.DateTime LatestBuildDate
		{
			get
			{
				return latestBuildDate;
			}
		}

		private static int FindBuildDateStart(string page, string productName)
		{
			int versionIndex = FindCurrentVersion(page, productName);
			return FindBuildDateOffset(page, productName, versionIndex);
		}

		public static string CurrentVersionText(string productName)
		{
			return "The current version of <b>" + productName + "</b> is ";
		}

		public static string LatestBuildText
		{
			get
			{
				return "The latest build is ";
			}
		}

		public static int FindCurrentVersion(string page, string productName)
		{
			return StringSearch.IndexOf(page, CurrentVersionText(productName));
		}

		/// <summary>
		/// Returns the index just past the marker, or -1. When the current-version text was found,
		/// only the latest-build text after it is searched. The product-specific marker is tried
		/// only when the version text is missing.
		/// </summary>
		public static int FindBuildDateOffset(string page, string productName, int versionIndex)
		{
			if (versionIndex > -1)
			{
				int position = StringSearch.IndexOf(page, LatestBuildText, versionIndex);
				if (position > -1)
				{
					return position + LatestBuildText.Length;
				}
			}
			else
			{
				string marker = "The latest build date for <b>" + productName + "</b> is ";
				int position = StringSearch.IndexOf(page, marker, 0);
				if (position > -1)
				{
					return position + marker.Length;
				}
			}

			return -1;
		}

		/// <summary>
		/// Log lines start with the first VersionPrefixLength characters of the version, then '-',
		/// then the entry. For version "abcdefg..." and line "abcdefg-120-3-4", the result is 120.
		/// No matching line sets notListed. An entry starting with "0-" sets notAvailable. version
		/// needs at least VersionPrefixLength characters or Substring throws.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static long GetVersionNumber(string version, out bool notListed, out bool notAvailable)
		{
			notListed = false;
			notAvailable = false;
			if (versionLog.Length == 0)
			{
				LoadVersionLog();
			}
			if (versionLog.Length > 0)
			{
				int lineStart = StringSearch.IndexOf(versionLog, version.Substring(0, VersionPrefixLength) + "-");
				if (lineStart == -1)
				{
					notListed = true;
				}
				else
				{
					int dash = versionLog.IndexOf('-', lineStart);
					if (dash > -1)
					{
						// A line with no break after it is not read. The result is then 0 with
						// neither flag set.
						int lineEnd = StringSearch.IndexOf(versionLog, "\r\n", dash);
						if (lineEnd == -1)
						{
							lineEnd = StringSearch.IndexOf(versionLog, "\n", dash);
						}
						if (lineEnd > -1)
						{
							// Length lineEnd - dash includes the break character, which Trim
							// removes.
							string entry = versionLog.Substring(dash + 1, lineEnd - dash).Trim();
							if (StringSearch.StartsWith(entry, "0-"))
							{
								notAvailable = true;
								return 0L;
							}
							int entryDash = entry.IndexOf('-');
							try
							{
								if (entryDash > -1)
								{
									return System.Convert.ToInt64(entry.Substring(0, entryDash));
								}
								else
								{
									return System.Convert.ToInt64(entry);
								}
							}
							catch
							{
								// A non-numeric number field gives 0.
								return 0L;
							}
						}
					}
				}
			}
			return 0L;
		}

		/// <summary>
		/// For entry "120-3-4*x", firstValue is 3 and secondValue is 4; text after '*' is ignored.
		/// A missing or unparsable part stays 0, since TryParse writes 0 on failure.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static void GetVersionParts(string version, out int firstValue, out int secondValue)
		{
			firstValue = 0;
			secondValue = 0;
			if (versionLog.Length == 0)
			{
				LoadVersionLog();
			}
			if (versionLog.Length > 0)
			{
				int lineStart = StringSearch.IndexOf(versionLog, version.Substring(0, VersionPrefixLength) + "-");
				if (lineStart > -1)
				{
					int dash = versionLog.IndexOf('-', lineStart);
					if (dash > -1)
					{
						int lineEnd = StringSearch.IndexOf(versionLog, "\r\n", dash);
						if (lineEnd == -1)
						{
							lineEnd = StringSearch.IndexOf(versionLog, "\n", dash);
						}
						if (lineEnd > -1)
						{
							string entry = versionLog.Substring(dash + 1, lineEnd - dash).Trim();
							int firstDash = entry.IndexOf('-');
							if (firstDash > -1)
							{
								int secondDash = entry.IndexOf('-', firstDash + 1);
								if (secondDash > -1)
								{
									int.TryParse(entry.Substring(firstDash + 1, secondDash - firstDash - 1), out firstValue);
									int star = entry.IndexOf('*', secondDash + 1);
									if (star > -1)
									{
										int.TryParse(entry.Substring(secondDash + 1, star - secondDash - 1), out secondValue);
									}
									else
									{
										int.TryParse(entry.Substring(secondDash + 1), out secondValue);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True when the version's log line contains "*" followed by the flag. An empty flag, or a
		/// version no longer than the prefix, always gives false.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static bool IsVersionFlagged(string version, string flag)
		{
			if (flag.Length > 0 && version.Length > VersionPrefixLength)
			{
				if (versionLog.Length == 0)
				{
					LoadVersionLog();
				}
				if (versionLog.Length > 0)
				{
					int lineStart = StringSearch.IndexOf(versionLog, version.Substring(0, VersionPrefixLength) + "-");
					if (lineStart > -1)
					{
						int lineEnd = StringSearch.IndexOf(versionLog, "\r\n", lineStart);
						if (lineEnd == -1)
						{
							lineEnd = StringSearch.IndexOf(versionLog, "\n", lineStart);
						}
						// Length 1 + lineEnd - lineStart takes in the break character, and Trim
						// drops it.
						if (lineEnd > -1 && versionLog.Substring(lineStart, 1 + lineEnd - lineStart).Trim().Contains("*" + flag))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
