/*
 * Hosts the test site in an ASP.NET application domain created by ApplicationHost, reached through
 * a MarshalByRefObject proxy. Site builds the host on first use: it copies the site pages and the
 * PribeVex and System.Management assemblies into a new temp folder. Request runs
 * HttpRuntime.ProcessRequest with a worker request that writes the response into a StringWriter.
 * PostBack scrapes the hidden inputs from earlier HTML and posts them back together with the new
 * fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace PribeVex.Tests
{
	/// <summary>Runs the pages of tests/PribeVex.Tests/site in a real ASP.NET host inside this process.</summary>
	public class WebHost : MarshalByRefObject
	{
		private static WebHost s_Host;

		/// <summary>The host over a copy of the site with this build's assemblies in its bin folder.</summary>
		public static WebHost Site
		{
			get
			{
				if (s_Host == null)
				{
					string sBase = AppDomain.CurrentDomain.BaseDirectory;
					// A new GUID-named folder keeps separate test runs from sharing files.
					string sSite = Path.Combine(Path.GetTempPath(), "pribevex-site-" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(Path.Combine(sSite, "bin"));
					foreach (string sPage in Directory.GetFiles(Path.Combine(sBase, "site")))
						File.Copy(sPage, Path.Combine(sSite, Path.GetFileName(sPage)));
					foreach (string sDll in Directory.GetFiles(sBase, "*.dll").Where(f => Path.GetFileName(f).StartsWith("PribeVex") || Path.GetFileName(f) == "System.Management.dll"))
						File.Copy(sDll, Path.Combine(sSite, "bin", Path.GetFileName(sDll)));
					// The host type is loaded from the site's bin folder, which is why this
					// build's assemblies are copied there first.
					s_Host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", sSite);
				}
				return s_Host;
			}
		}

		public override object InitializeLifetimeService()
		{
			// A null lease keeps the remoting proxy alive for the whole test run, instead of
			// letting it expire when idle.
			return null;
		}

		/// <summary>A GET when sForm is null, else a POST of that urlencoded form.</summary>
		public string Request(string sPage, string sQuery, string sForm)
		{
			StringWriter writer = new StringWriter();
			HttpRuntime.ProcessRequest(new FormRequest(sPage, sQuery, writer, sForm));
			return writer.ToString();
		}

		/// <summary>Posts a page back with its hidden fields and the given fields.</summary>
		public static string PostBack(string sPage, string sQuery, string sPreviousHtml, string sFields)
		{
			StringBuilder form = new StringBuilder(sFields);
			// The pattern depends on the rendered attribute order type, name, id, value. Each
			// value is HTML-decoded and then URL-encoded, so "&amp;" is sent as "%26".
			foreach (Match m in Regex.Matches(sPreviousHtml, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				form.Append("&" + m.Groups[1].Value + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)));
			return Site.Request(sPage, sQuery, form.ToString());
		}

		private class FormRequest : SimpleWorkerRequest
		{
			private readonly byte[] m_Body;

			public FormRequest(string sPage, string sQuery, TextWriter writer, string sForm) : base(sPage, sQuery, writer)
			{
				// A null form means no body, and the request is sent as a GET.
				m_Body = sForm == null ? null : Encoding.UTF8.GetBytes(sForm);
			}

			public override string GetHttpVerbName()
			{
				return m_Body == null ? "GET" : "POST";
			}

			public override string GetKnownRequestHeader(int index)
			{
				// Content type and length are only reported when there is a form body.
				if (m_Body != null && index == HeaderContentType)
					return "application/x-www-form-urlencoded";
				if (m_Body != null && index == HeaderContentLength)
					return m_Body.Length.ToString();
				// A fixed desktop browser user agent gives ASP.NET's browser detection the same
				// input on every request.
				if (index == HeaderUserAgent)
					return "Mozilla/5.0 (X11; Linux x86_64; rv:115.0) Gecko/20100101 Firefox/115.0";
				return base.GetKnownRequestHeader(index);
			}

			public override byte[] GetPreloadedEntityBody()
			{
				return m_Body;
			}

			/// <summary>
			/// The whole form is preloaded, so the runtime never asks to read more of the body.
			/// </summary>
			public override bool IsEntireEntityBodyIsPreloaded()
			{
				return true;
			}
		}
	}
}
