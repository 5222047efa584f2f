/*
 * Collects a page title, base address, comments and meta, style, link and script entries, then
 * writes them as markup into the page's first top-level literal text that holds a head tag.
 * InsertHeadTags picks the insert point either just after "<head>" or just before "</head>". It
 * then inserts each piece there, moving the index forward so each piece follows the one before.
 * The constructor runs the trial license check before any state is set up.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;

namespace PribeVex.Web
{
	/// <summary>The main class of HeaderManager.</summary>
	public class HeaderManager
	{
		private string _sTitle;
		private string _sBase;
		private MetaTagsCollection _MetaTags;
		private LinksCollection _LinkTags;
		private ScriptsCollection _ScriptTags;
		private StylesCollection _StyleTags;
		private bool _bIsInsertBefore;
		private ArrayList _sComments;

		/// <summary>This constructor checks component license and initializes object.</summary>
		public HeaderManager()
		{
			// CheckLic throws once the trial period has passed, so construction fails before any
			// collection exists.
			Lic.CheckLic();
			// Title starts as an empty string so the Length test in InsertHeadTags works, while
			// Base stays null until set, hence the extra null test there.
			Title = "";
			_MetaTags = new MetaTagsCollection();
			_LinkTags = new LinksCollection();
			_sComments = new ArrayList();
			_ScriptTags = new ScriptsCollection();
			_StyleTags = new StylesCollection();
			// By default tags go right after the opening head tag.
			RenderBefore = true;
		}

		/// <summary>If insert tags before Head tag or after.</summary>
		public bool RenderBefore
		{
			set { _bIsInsertBefore = value; }
			get { return _bIsInsertBefore; }
		}

		/// <summary>MetaTags collection.</summary>
		public MetaTagsCollection MetaTags { get { return _MetaTags; } }

		/// <summary>Scripts collection.</summary>
		public ScriptsCollection ScriptTags { get { return _ScriptTags; } }

		/// <summary>Links collection.</summary>
		public LinksCollection LinkTags { get { return _LinkTags; } }

		/// <summary>Styles collection.</summary>
		public StylesCollection StyleTags { get { return _StyleTags; } }

		/// <summary>Adds page title tag.</summary>
		public string Title
		{
			set { _sTitle = Util.ClearString(value); }
			get { return _sTitle; }
		}

		/// <summary>Adds page base tag.</summary>
		public string Base
		{
			set { _sBase = Util.ClearString(value); }
			get { return _sBase; }
		}

		/// <summary>Comments collection to insert into header.</summary>
		public ArrayList Comments { get { return _sComments; } }

		/// <summary>Inserts header tags into page.</summary>
		public void InsertHeadTags(Page webPage)
		{
			int i;
			
			if (webPage == null)
				return;

			// Only the page's direct child controls are searched, in order.
			foreach (Control webControl in webPage.Controls)
			{
				if (webControl is LiteralControl)
				{
					LiteralControl Literal = (LiteralControl) webControl;
					string sTag = "";

					if (RenderBefore)
					{
						// Matching is case-insensitive through ToLower; for "<html><head>" IndexOf
						// gives 6, plus 6 gives 12, the position just past the tag.
						i = Literal.Text.ToLower().IndexOf("<head>");
						if (i > -1)
							i += "<head>".Length;
					}
					else
						i = Literal.Text.ToLower().IndexOf("</head>");

					if (i > -1)
					{
						if (Title.Length > 0)
						{
							sTag = "\n<TITLE>" + Title + "</TITLE>\n";
							Literal.Text = Literal.Text.Insert(i, sTag);
							// Advancing i past each inserted string keeps the output order title,
							// base, comments, meta, style, link, script.
							i += sTag.Length;
						}
						if (Base != null && Base.Length > 0)
						{
							sTag = "\n<BASE href=\"" + Base + "\"/>\n";
							Literal.Text = Literal.Text.Insert(i, sTag);
							i += sTag.Length;
						}

						foreach (Object obj in Comments)
						{
							// Comments can be any objects; each one's ToString text is cleared
							// before wrapping.
							sTag = "\n<!--" + Util.ClearString(obj.ToString()) + "-->\n";
							Literal.Text = Literal.Text.Insert(i, sTag);
							i += sTag.Length;
						}

						foreach (MetaTag metaTag in MetaTags)
						{
							sTag = metaTag.GetTag();
							Literal.Text = Literal.Text.Insert(i, sTag);
							i += sTag.Length;
						}

						foreach (Style styleTag in StyleTags)
						{
							sTag = styleTag.GetTag();
							Literal.Text = Literal.Text.Insert(i, sTag);
							i += sTag.Length;
						}

						foreach (Link linkTag in LinkTags)
						{
							sTag = linkTag.GetTag();
							Literal.Text = Literal.Text.Insert(i, sTag);
							i += sTag.Length;
						}

						foreach (Script scriptTag in ScriptTags)
						{
							sTag = scriptTag.GetTag();
							Literal.Text = Literal.Text.Insert(i, sTag);
							i += sTag.Length;
						}

						// Stops after the first literal that contained the tag, so each tag is
						// inserted only once per call.
						break;
					}
				}
			}

		}
	}
}
