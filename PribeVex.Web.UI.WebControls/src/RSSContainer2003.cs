/*
 * Shows an RSS feed through three user templates: a header, one item per feed entry, and a footer.
 * On the first request `OnLoad` loads the document from `URL`, points the data source at the
 * channel items and calls `DataBind`. `DataBind` builds the children from live data and saves the
 * item count and the document in view state. On postback `CreateChildControls` rebuilds the same
 * number of item containers from that count, using a collection whose entries are all null, and
 * `OnLoad` restores the document. Templates reach the feed through the containers' `RSS` and
 * `DocumentItem` properties, a registry-based trial check runs before loading, and
 * `RSSContainerDesigner` supplies the design-time rendering and template editing.
 */
namespace PribeVex.Web.UI.WebControls {
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing.Design;
	using System.Security.Permissions;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.Design;
	using System.Web.UI.WebControls;
	using System.Xml.Serialization;
	using Microsoft.Win32;
	using PribeVex.Net.RSS;

	#endregion

	#region - RSSContainer -

	/// <summary>
	/// RSSContainer displays data from a RSS data source and allows you to change the layout of the contained elements by customizing the associated templates. 
	/// </summary>
	[
		ParseChildren(true),
		Designer(typeof(RSSContainerDesigner)),
		ToolboxData("<{0}:RSSContainer runat=\"server\" URL=\"http://msdn.microsoft.com/rss.xml\" ></{0}:RSSContainer>")
	]
	[Serializable]
	public class RSSContainer : WebControl, INamingContainer {
		
		#region Private Fields

		/// <summary>
		/// Set only by `OnLoad`, from the loaded channel items. While it is null, a `DataBind`
		/// builds no real item containers and saves an `ItemCount` of -1.
		/// </summary>
		private System.Collections.IEnumerable	dataSource;
		ITemplate	itemTemplate;
		ITemplate	headerTemplate;
		ITemplate	footerTemplate;
		RSSDocument				_rss = new RSSDocument();
		string					_url = null;
		/// <summary>
		/// An empty string means no error. `OnLoad` fills it with markup when loading or binding
		/// fails, and `Render` then writes only that markup.
		/// </summary>
		string					_Error = "";
		bool					designmode = true;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public RSSContainer(){}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Databind
		/// </summary>
		public override void DataBind() {
			// Raises the `DataBinding` event without the base binding of children, since each new
			// container is bound on its own while the hierarchy is built.
			base.OnDataBinding(EventArgs.Empty);  
			Controls.Clear();
			// Clearing the children's saved state keeps the rebuilt containers from loading state
			// that belonged to the previous hierarchy.
			ClearChildViewState();
			CreateControlHierarchy(true);
			// Marking the children as created stops a later `EnsureChildControls` from running
			// `CreateChildControls` and rebuilding the hierarchy from view state over the one just
			// bound.
			ChildControlsCreated = true;
			TrackViewState();
		}

		/// <summary>
		/// Render
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer) {
			// On error the message replaces everything, including the header, items and footer.
			if (!_Error.Equals("")) {
				writer.WriteLine(_Error);
				return;
			}
			// Only the contents are written, so no outer tag for the control itself is emitted.
			RenderContents(writer);
		}

		/// <summary>
		/// CreateChildControls
		/// </summary>
		protected override void CreateChildControls() {
			Controls.Clear();
			EnsureChildControls();
			// `ItemCount` exists only after a `DataBind` in an earlier request saved it. On a
			// first request this method therefore leaves the control with no children.
			if (ViewState["ItemCount"] != null) {
				// The header and footer are bound again, so they read the document saved with
				// ItemCount, also when the children are rebuilt before OnLoad restores it.
				_rss = (RSSDocument)ViewState["RSS"];
				CreateControlHierarchy(false);
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// ItemTemplate
		/// </summary>
		[
			TemplateContainer(typeof(RSSItemTemplateContainer)),
			Browsable(false),
			DefaultValue(null),
			Description("The content to be shown in each item."),
			PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ITemplate  ItemTemplate  {
			get {
				return itemTemplate;
			}
			set {
				itemTemplate = value;
			}
		}
	
		/// <summary>
		/// HeaderTemplate
		/// </summary>
		[
			PersistenceMode(PersistenceMode.InnerProperty),
			TemplateContainer(typeof(RSSHeadTemplateContainer)),
			DefaultValue(null),
			Description("The content to be shown in header."),
			Browsable(false)
		]
		public ITemplate HeaderTemplate {
			get {
				return headerTemplate;
			}
			set {
				headerTemplate = value;
			}
		}

		/// <summary>
		/// FooterTemplate
		/// </summary>
		[
			DefaultValue(null),
			Description("The content to be shown in footer."),
			TemplateContainer(typeof(RSSHeadTemplateContainer)),
			Browsable(false),
			PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ITemplate FooterTemplate {
			get {
				return footerTemplate;
			}
			set {
				footerTemplate = value;
			}
		}
	
		/// <summary>
		/// RSS document
		/// </summary>
		[
			Browsable(false)
		]
		public RSSDocument RSS {
			get {
				return _rss;
			}
		}

		/// <summary>
		/// URL
		/// </summary>
		public string URL {
			get {
				return _url;
			}
			set {
				_url = value;
			}
		}
	
		#endregion

		#region Private Methods

		/// <summary>
		/// The container is always created, but it is added and bound only when a header template
		/// exists. Binding evaluates the template's expressions, which can read `Container.RSS`.
		/// </summary>
		private void CreateHeader() {
			Control c = new RSSHeadTemplateContainer(this);
			if (headerTemplate != null) {
				headerTemplate.InstantiateIn(c); 
				Controls.Add(c);
				c.DataBind();			
			}
		}

		private void CreateFooter() {
			Control c = new RSSHeadTemplateContainer(this);
			if (footerTemplate != null) {
				footerTemplate.InstantiateIn(c); 
				Controls.Add(c);
				c.DataBind();			
			}
		}

		/// <summary>
		/// Builds five sample containers for the designer. All have index 0 and no `DataItem`, so
		/// `DocumentItem` on each of them reads the first feed entry.
		/// </summary>
		private void CreateItem() {
			for (Int32 i = 0; i < 5; i++) {
				Control c = new RSSItemTemplateContainer(0, ListItemType.Item, this);
				if (itemTemplate != null) {
					itemTemplate.InstantiateIn(c); 
					Controls.Add(c);
					c.DataBind();			
				}
			}
		}

		/// <summary>
		/// Header, items and footer are added in this fixed order on both the binding path and the
		/// rebuild path, so the children line up between requests. `count` starts at -1 and is
		/// raised once per item: for 3 entries it ends at 2, and 3 is saved. With no data source,
		/// -1 is saved instead.
		/// </summary>
		private void CreateControlHierarchy(bool useDataSource) {
			CreateHeader();
			IEnumerable enumerable = null;
			Int32 count            = -1;

			if(!useDataSource) {
				// when using view state, create the right number
				// of controls based on the count saved in view state
				count = (Int32)ViewState["ItemCount"];                
				if (count != -1) {
					// For a saved count of 3, this yields three null items, so the loop below
					// builds three containers with indexes 0, 1 and 2.
					enumerable = new DummyDataSource(count);
				}
			}
			else {
				// when using a real data source, simply use it
				enumerable = dataSource;
			}
      
			if (enumerable != null) {
				Int32 index = 0;
      
				foreach (Object dataItem in enumerable) {
					ListItemType itemType = ListItemType.Item;
					// The running index becomes `ItemIndex`, which `DocumentItem` uses to pick the
					// matching channel item. The item type is always `Item`.
					CreateItem(index, itemType, useDataSource, dataItem);
				
					++index;
					++count;
				}      
			}

			// Sample items need both the internal flag, which is still set before `OnLoad`, and a
			// designer site.
			if(IsDesignMode && DesignMode) {
				CreateItem();
			}
      
			CreateFooter();
      
			if (useDataSource) {
				// Save the number of rows in view state for round trips
				// Note: View state already tracked during DataBind
				ViewState["ItemCount"] = (enumerable != null) ? (count + 1) : -1;
				// The whole document is kept so that a postback can rebind the header and footer
				// and resolve `DocumentItem` without loading the feed again.
				ViewState["RSS"] = RSS;
			}
		}

		/// <summary>
		/// Is in Designmode
		/// </summary>
		protected bool IsDesignMode {
			get {
				return designmode;
			}
			set {
				designmode = value;
			}
		}

		/// <summary>
		/// The container is added only when an item template exists, but it is bound whenever
		/// `dataBind` is true. On the rebuild path `dataBind` is false, and `DataItem` stays unset.
		/// </summary>
		private RSSItemTemplateContainer CreateItem(Int32      itemIndex,
													ListItemType itemType,
													bool       dataBind,
													Object     dataItem) {
			RSSItemTemplateContainer c = new RSSItemTemplateContainer(itemIndex, itemType, this);
			if (itemTemplate != null) {
				itemTemplate.InstantiateIn(c);
				Controls.Add(c);
			}
			if (dataBind) {
				c.DataItem = dataItem;
				c.DataBind();			
			}
			return c;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e) {			      
			//license
			Lic.CheckLic();

			// An exception from the trial check above leaves `OnLoad` unhandled; it is not turned
			// into `_Error`.
			base.OnLoad(e);
			// designmode starts as true. The flag is cleared here when OnLoad runs, so the five
			// sample items in CreateControlHierarchy appear only while it stays true and the
			// control is sited in a designer; children rebuilt before OnLoad get none.
			this.IsDesignMode = false;
			// With no `URL`, nothing is loaded, and the control shows only what
			// `CreateChildControls` rebuilt.
			if (URL != null) {
				try {
					// A missing document in view state marks a first request, which loads and
					// binds. On postback the children were already rebuilt from `ItemCount`, so
					// only the document is restored.
					if (ViewState["RSS"] == null) {
						RSS.Load(URL);
						dataSource  = RSS.Channel.Items;
						DataBind();			
					}
					else {
						_rss = (RSSDocument)ViewState["RSS"];
					}
				}
				catch (Exception ex) {
					// Any failure from loading, reading the channel or binding the templates
					// becomes the error markup that `Render` writes.
					_Error = "<font color='red'>RSS Container: " + ex.Message + "</font>";
				}
			}
		}
		#endregion

		#region - Nested Class DummyDataSource -

		/// <summary>
		/// Stands in for the real items on postback: it reports the saved count and yields that
		/// many null entries. A count of 0 or less yields nothing.
		/// </summary>
		internal sealed class DummyDataSource : ICollection {      
			private Int32 dataItemCount;
      
			public DummyDataSource(Int32 dataItemCount) {
				this.dataItemCount = dataItemCount;
			}

			public Int32 Count {
				get {
					return dataItemCount;
				}
			}

			public Boolean IsReadOnly {
				get {
					return false;
				}
			}
      
			public Boolean IsSynchronized {
				get {
					return false;
				}
			}
      
			public Object SyncRoot {
				get {
					return this; 
				}
			}
      
			/// <summary>
			/// Writes one null per item into `array`, starting at `index`.
			/// </summary>
			public void CopyTo(Array array, Int32 index) {
				IEnumerator enumerator = this.GetEnumerator();
	          
				while (enumerator.MoveNext()) {
					array.SetValue(enumerator.Current, index++);
				}
			}
      
			public IEnumerator GetEnumerator() {
				return new DummyDataSourceEnumerator(dataItemCount);
			}
		}

		#endregion

		#region - Nested Class DummyDataSourceEnumerator -

		/// <summary>
		/// `index` starts at -1, so `MoveNext` returns true for indexes 0 through count-1 and then
		/// false. `Current` is always null.
		/// </summary>
		private class DummyDataSourceEnumerator : IEnumerator {      
			private Int32 count;
			private Int32 index;
      
			public DummyDataSourceEnumerator(Int32 count) {
				this.count = count;
				this.index = -1;
			}

			public Object Current {
				get {
					return null;
				}
			}
      
			public Boolean MoveNext() {
				index++;
				return (index < count);
			}
      
			public void Reset() {
				index = -1;
			}
		}
		#endregion

	}
	
	#endregion

	#region - Lic -

	/// <summary>
	/// Trial check. On first use it stores the current time, as ticks in a `CKV` value, under a
	/// component subkey of a vendor key in `HKEY_LOCAL_MACHINE\Software`. Later calls measure the
	/// age of that stamp.
	/// </summary>
	internal class Lic{
		static string sLicComponent = "RSSWeb";
		static int iLicExpiredDays = 15;

		public static void CheckLic(){
			if (!IsComponentInRegistry(sLicComponent))
				CreateComponentInRegistry(sLicComponent);

			// The stored tick string is parsed back into the install time.
			DateTime installedDate = new DateTime(GetComponentLicValue(sLicComponent));

			// Ticks divided by 10,000,000 give seconds, then minutes, hours and whole days, with
			// integer division truncating at each step. After 16.5 days the result is 16, which is
			// above 15 and throws; after 15.9 days it is 15, which passes.
			if ((DateTime.Now.Ticks - installedDate.Ticks)/10000000/60/60/24 > iLicExpiredDays)
				throw new Exception("Your license for " + sLicComponent + " component expired. Please contact PribeVex and buy non trial version.");
		}

		/// <summary>
		/// Reports the component as present only when the vendor key, the component subkey and the
		/// `CKV` value all exist.
		/// </summary>
		private static bool IsComponentInRegistry(string sName){
			RegistryKey keyC4U = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex");
			
			if (keyC4U == null)
				return false;
			else
				keyC4U = keyC4U.OpenSubKey(sName);

			if (keyC4U == null)
				return false;
			if (keyC4U.GetValue("CKV") == null)
				return false;

			return true;
		}

		/// <summary>
		/// Creates the vendor and component keys when they are missing and writes the current time.
		/// The keys are opened writable, so this needs write access to that part of the registry.
		/// </summary>
		private static void CreateComponentInRegistry(string sName){

			RegistryKey keyC4U = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
			if (keyC4U == null){
				keyC4U = Registry.LocalMachine.OpenSubKey("Software", true);
				keyC4U = keyC4U.CreateSubKey("PribeVex");
			}

			keyC4U = keyC4U.OpenSubKey(sName, true);			
			if (keyC4U == null){
				keyC4U = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);

				keyC4U = keyC4U.CreateSubKey(sName);
			}			
			keyC4U.SetValue("CKV", DateTime.Now.Ticks.ToString());			

		}

		/// <summary>
		/// Relies on `CheckLic` having created the key, and on the stored value being a string that
		/// parses as a 64-bit integer.
		/// </summary>
		private static long GetComponentLicValue(string sName){
			RegistryKey keyC4U = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex").OpenSubKey(sName);

			return Int64.Parse((string)keyC4U.GetValue("CKV"));
		}
	}

	#endregion

	#region - RSSContainerDesigner -

	/// <summary>
	/// Designer for RSSContainer
	/// </summary>
	public class RSSContainerDesigner : TemplatedControlDesigner {      

		private TemplateEditingVerb[] _templateEditingVerbs;
      
		/// <summary>
		/// GetDesignTimeHtml
		/// </summary>
		/// <returns></returns>
		public override String GetDesignTimeHtml() {
			// Binding the design-time instance builds the header, sample items and footer from the
			// current templates. A `URL` that is null or only whitespace shows the empty
			// placeholder instead.
			RSSContainer c = (RSSContainer)Component;
			String s = String.Empty;
			if (c.URL != null && !c.URL.Trim().Equals("")) {
				try {
					c.DataBind();
					s = base.GetDesignTimeHtml();
				}
				catch (Exception e) {
					// Any failure while binding or rendering is shown as a placeholder carrying
					// the exception message.
					s = GetErrorDesignTimeHtml(e);
				}
			}
			else {
				return GetEmptyDesignTimeHtml();
			}
			return s;
		}
      
		/// <summary>
		/// GetEmptyDesignTimeHtml
		/// </summary>
		/// <returns></returns>
		protected override String GetEmptyDesignTimeHtml() {
			RSSContainer c = (RSSContainer)Component;
			return base.CreatePlaceHolderDesignTimeHtml(
				"RSSContainer for <b>" + c.URL + "</b> resource." +
				"<br>Right-click to edit the HeaderTemplate, ItemTemplate or FooterTemplate property. ");		
		}
      
		/// <summary>
		/// GetErrorDesignTimeHtml
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		protected override String GetErrorDesignTimeHtml(Exception e) {
			return CreatePlaceHolderDesignTimeHtml("There was an error rendering the RSSContainer control: " + e.Message);
		}
      
		/// <summary>
		/// GetCachedTemplateEditingVerbs
		/// </summary>
		/// <returns></returns>
		protected override TemplateEditingVerb[] GetCachedTemplateEditingVerbs() {
			// The verbs are created once and cached. Index 0 is the header, 1 the item and 2 the
			// footer, and the other methods identify a template by comparing verb references
			// against this array.
			if (_templateEditingVerbs == null) {
				_templateEditingVerbs = new TemplateEditingVerb[3];
	          
				_templateEditingVerbs[0] = new TemplateEditingVerb("Header Template", 0, this);
				_templateEditingVerbs[1] = new TemplateEditingVerb("Item Template", 1, this);
				_templateEditingVerbs[2] = new TemplateEditingVerb("Footer Template", 2, this);
			}
			return _templateEditingVerbs;
		}
      
		/// <summary>
		/// CreateTemplateEditingFrame
		/// </summary>
		/// <param name="verb"></param>
		/// <returns></returns>
		protected override ITemplateEditingFrame CreateTemplateEditingFrame(TemplateEditingVerb verb) {

			ITemplateEditingFrame  editingFrame = null;
			// Returns null when the verbs were never created or the template editing service is
			// unavailable.
			if (_templateEditingVerbs != null) {
				ITemplateEditingService svc = (ITemplateEditingService)GetService(typeof(ITemplateEditingService));
				if (svc != null) {
					if ((_templateEditingVerbs[0] == verb)) {
						editingFrame = svc.CreateFrame(this, verb.Text, new String[] {"HeaderTemplate"});
					} 
					else if ((_templateEditingVerbs[1] == verb)) {
						editingFrame = svc.CreateFrame(this, verb.Text, new String[] {"ItemTemplate"});
					}
					else if ((_templateEditingVerbs[2] == verb)) {
						editingFrame = svc.CreateFrame(this, verb.Text, new String[] {"FooterTemplate"});
					}
				}
			}
			return editingFrame;
		}
      
		private void DisposeTemplateEditingVerbs() {
			if (_templateEditingVerbs != null) {
				_templateEditingVerbs[0].Dispose();
				_templateEditingVerbs[1].Dispose();
				_templateEditingVerbs[2].Dispose();
				// The cache is reset to null so that a later call to
				// `GetCachedTemplateEditingVerbs` creates a new set.
				_templateEditingVerbs = null;
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				DisposeTemplateEditingVerbs();
			}
			base.Dispose(disposing);
		}
      
		/// <summary>
		/// GetTemplateContent
		/// </summary>
		/// <param name="editingFrame"></param>
		/// <param name="templateName"></param>
		/// <param name="allowEditing"></param>
		/// <returns></returns>
		public override String GetTemplateContent(ITemplateEditingFrame editingFrame, String templateName, out Boolean allowEditing) {
			// Editing is always allowed. The result is empty when no verb matches or the chosen
			// template is null.
			String s = String.Empty;
			allowEditing = true;
			if (_templateEditingVerbs != null) {
				ITemplate t = null;
				if (_templateEditingVerbs[0] == editingFrame.Verb) {
					t = ((RSSContainer)Component).HeaderTemplate;
				} 
				else if (_templateEditingVerbs[1] == editingFrame.Verb) {
					t = ((RSSContainer)Component).ItemTemplate;
				} 
				else if (_templateEditingVerbs[2] == editingFrame.Verb) {
					t = ((RSSContainer)Component).FooterTemplate;
				} 
				if (t != null) {
					s = GetTextFromTemplate(t);
				}
			}
			return s;
		}
      
		/// <summary>
		/// SetTemplateContent
		/// </summary>
		/// <param name="editingFrame"></param>
		/// <param name="templateName"></param>
		/// <param name="templateContent"></param>
		public override void SetTemplateContent(ITemplateEditingFrame editingFrame, String templateName, String templateContent) {
			if (_templateEditingVerbs != null) {
				RSSContainer container = (RSSContainer)Component;
				ITemplate t = null;
				// Empty or null content clears the chosen template to null rather than creating an
				// empty one.
				if ((templateContent != null) && (templateContent.Length > 0)) {
					t = GetTemplateFromText(templateContent);
				}
				if (_templateEditingVerbs[0] == editingFrame.Verb) {
					container.HeaderTemplate = t;
				}
				if (_templateEditingVerbs[1] == editingFrame.Verb) {
					container.ItemTemplate = t;
				}
				if (_templateEditingVerbs[2] == editingFrame.Verb) {
					container.FooterTemplate = t;
				}
			}
		}
	}
	
	#endregion

	#region - RSSHeadTemplateContainer -

	/// <summary>
	/// RSS Head Container
	/// </summary>
	[ToolboxItem(false)]
	public class RSSHeadTemplateContainer : Control, INamingContainer {

		private RSSContainer	parent;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public RSSHeadTemplateContainer(RSSContainer parent) {
			// Containers only read the owner's document, so templates see the document as it is
			// when they are bound.
			this.parent			= parent;
		}

		/// <summary>
		/// RSS
		/// </summary>
		public RSSDocument RSS {
			get {
				return parent.RSS;
			}

		}
	}

	#endregion

	#region - RSSItemTemplateContainer -

	/// <summary>
	/// RSS Item Container
	/// </summary>
	[ToolboxItem(false)]
	public class RSSItemTemplateContainer : Control, INamingContainer {

		private int			itemIndex;
		private ListItemType	itemType;
		private Object			dataItem;
		private RSSContainer parent;

		/// <summary>
		/// DataItem
		/// </summary>
		public virtual Object DataItem {
			get {
				return dataItem;
			}
			set {
				dataItem = value;
			}
		}
	
		/// <summary>
		/// ItemIndex
		/// </summary>
		public virtual int ItemIndex {
			get {
				return itemIndex;
			}
		}

		/// <summary>
		/// Item
		/// </summary>
		public RSSItem DocumentItem{
			get{
				// Indexes the owner's current channel items by `ItemIndex`. This works only when
				// the owner's document holds at least `ItemIndex + 1` items.
				return parent.RSS.Channel.Items[this.ItemIndex];
			}
		}

		/// <summary>
		/// ItemType
		/// </summary>
		public virtual ListItemType ItemType {
			get {
				return itemType;
			}
		}

		/// <summary>
		/// Sets ItemType
		/// </summary>
		/// <param name="itemType"></param>
		internal void SetItemType(ListItemType itemType){
			this.itemType = itemType;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="itemIndex"></param>
		/// <param name="itemType"></param>
		/// <param name="parent"></param>
		public RSSItemTemplateContainer(Int32 itemIndex, ListItemType itemType, RSSContainer parent) {
			this.itemIndex	= itemIndex;
			this.itemType	= itemType;
			this.parent		= parent;
		}
	}
	#endregion


}
