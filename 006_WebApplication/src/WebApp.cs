/*
 * Serves a set of Web Forms pages that list events and take an event registration in several
 * steps, plus two simple demo pages. The events page fills a DataGrid from the Events table
 * through OleDb and turns each open event into a link that carries its details in the query
 * string. The registration pages then pass the same contact and dog fields forward: a redirect
 * with a query string leads into the entry form, HttpContext.Items with Server.Transfer carry the
 * fields through validation, payment options and money order, and the query string or session
 * carries them into the final page. frmEventBase and frmEventLabels give editable and read-only
 * pages the same field names, so the copying code keeps the same keys (country, state, fullname,
 * addr, addr2, cit, postal, phone, eml, dogname, dogage, dogbreed, eventid) from page to page.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using QuasaTecFuncs;
using cyleTix.SelneTor;

namespace WebApplication
{
	/// <summary>
	/// Connect-style demo page whose labels, title styling and button captions are all set in code
	/// on each request rather than in markup.
	/// </summary>
	public class WebForm1 : Page
	{
		protected TextBox NomeTextBox;

		protected TextBox PwdTextBox;

		protected Label Label1;

		protected Label Label2;

		protected Label TitoloLabel;

		protected Label NomeLabel;

		protected Button InviaButton;

		protected Button TransferButton;

		protected Label Avviso;

		public WebForm1()
		{
		}

		/// <summary>
		/// On a postback this runs after Page_Load, so this text survives Page_Load clearing
		/// NomeLabel on every request.
		/// </summary>
		public void InviaButton_Click(Object Sender, EventArgs e)
		{
			this.NomeLabel.Text = "No Connection Available";
		}

		/// <summary>
		/// Runs on first load and on every postback, so captions, styling and password mode are
		/// reapplied each time, and NomeLabel and Avviso are emptied before any click handler runs.
		/// </summary>
		public void Page_Load(Object Sender, EventArgs e)
		{
			this.TitoloLabel.Text = "Connect to Server on " + Functions.DToC(Functions.Today()) + " " + Functions.Time();
			this.TitoloLabel.BackColor = Color.White;
			this.TitoloLabel.ForeColor = Color.Blue;
			this.TitoloLabel.Font.Bold = true;
			this.TitoloLabel.Font.Size = (FontUnit)20;
			this.Label1.Text = "User Name";
			this.Label2.Text = "Password";
			this.InviaButton.Text = "Connect";
			this.TransferButton.Text = "Next Page";
			this.PwdTextBox.TextMode = TextBoxMode.Password;
			this.NomeLabel.Text = "";
			this.Avviso.Text = "";
		}

		/// <summary>
		/// Server.Transfer runs NewPage.ASPX within the same request, so the browser address still
		/// shows this page.
		/// </summary>
		public void TransferButton_Click(Object Sender, EventArgs e)
		{
			this.Server.Transfer("NewPage.ASPX");
		}
	}
	/// <summary>
	/// Demo target page whose title is built from Functions helper calls on each load.
	/// </summary>
	public class WebForm2 : Page
	{
		protected Label txtTitle;

		public WebForm2()
		{
		}

		public void Page_Load(Object Sender, EventArgs e)
		{
			this.txtTitle.Text = "Made it to the 2nd page : " + Functions.DToC(Functions.Today()) + " " + Functions.Time();
		}
	}
	/// <summary>
	/// Lists events newest first in a paged DataGrid whose columns are built in code; Item_Bound
	/// then reworks the last column row by row.
	/// </summary>
	public class frmEvents : Page
	{
		protected Label HeadingMsg;

		protected DataGrid EventsGrid;

		public frmEvents()
		{
		}

		/// <summary>
		/// On a paging postback Page_Load has already reassigned DataSource, so setting the new
		/// index and binding again renders the requested page.
		/// </summary>
		public void Grid_Change(object sender, DataGridPageChangedEventArgs e)
		{
			this.EventsGrid.CurrentPageIndex = e.NewPageIndex;
			this.EventsGrid.DataBind();
		}

		/// <summary>
		/// DataSource is assigned on every request, postbacks included, because a grid's data
		/// source is not kept between requests.
		/// </summary>
		public void Page_Load(Object Sender, EventArgs e)
		{
			this.HeadingMsg.Text = "Upcoming Events at Example Kennel Club";
			this.EventsGrid.DataSource = this.FillGrid();
			this.EventsGrid.DataBind();
		}

		/// <summary>
		/// Opens an OleDb connection from the DSN app setting, fills a DataSet with all Events rows
		/// ordered by EventDate descending, closes the connection, adds six columns to EventsGrid
		/// and returns the first table's DefaultView as the grid's source.
		/// </summary>
		public ICollection FillGrid()
		{
			String dsn = ConfigurationManager.AppSettings["DSN"];
			OleDbConnection oleDbConnection = new OleDbConnection(dsn);
			oleDbConnection.Open();
			String commandText = "select * from Events";
			commandText += " Order by EventDate Desc";
			BoundColumn boundColumn;
			OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(commandText, oleDbConnection);
			DataSet dataSet = new DataSet();
			// Fill runs the query and creates Tables[0]; the connection can be closed right after
			// because the DataSet holds the rows on its own.
			oleDbDataAdapter.Fill(dataSet);
			oleDbConnection.Close();
			// Column order fixes the cell indexes: EventTitle 0, EventDate 1, EventLocation 2,
			// EventDescription 3, EventCost 4 and the button column 5, which Item_Bound addresses
			// as Cells[5].
			boundColumn = new BoundColumn();
			boundColumn.DataField = "EventTitle";
			boundColumn.HeaderText = "Event";
			this.EventsGrid.Columns.Add(boundColumn);
			boundColumn = new BoundColumn();
			boundColumn.DataField = "EventDate";
			boundColumn.HeaderText = "Date";
			boundColumn.DataFormatString = "{0:MM-dd-yyyy}";
			this.EventsGrid.Columns.Add(boundColumn);
			boundColumn = new BoundColumn();
			boundColumn.DataField = "EventLocation";
			boundColumn.HeaderText = "Loction";
			this.EventsGrid.Columns.Add(boundColumn);
			boundColumn = new BoundColumn();
			boundColumn.DataField = "EventDescription";
			boundColumn.HeaderText = "Description";
			boundColumn.ItemStyle.Width = (Unit)250;
			boundColumn.ItemStyle.Wrap = true;
			this.EventsGrid.Columns.Add(boundColumn);
			boundColumn = new BoundColumn();
			boundColumn.DataField = "EventCost";
			boundColumn.HeaderText = "Cost";
			// {0:c} renders the cost as currency using the current culture's settings.
			boundColumn.DataFormatString = "{0:c}";
			this.EventsGrid.Columns.Add(boundColumn);
			// The link button shows the EventOpen value as its text until Item_Bound hides it or
			// swaps it out in each Item and AlternatingItem row.
			ButtonColumn buttonColumn = new ButtonColumn();
			buttonColumn.DataTextField = "EventOpen";
			buttonColumn.ButtonType = ButtonColumnType.LinkButton;
			buttonColumn.CommandName = "cancel";
			buttonColumn.HeaderText = " ";
			this.EventsGrid.Columns.Add(buttonColumn);
			return dataSet.Tables[0].DefaultView;
		}

		/// <summary>
		/// Called for each grid row as it is bound; header, footer, pager and other row types fail
		/// the type check and are left as they are.
		/// </summary>
		public void Item_Bound(object sender, DataGridItemEventArgs e)
		{
			DataGridItem dataGridItem = e.Item;
			if (dataGridItem.ItemType == ListItemType.AlternatingItem || dataGridItem.ItemType == ListItemType.Item)
			{
				String eventID;
				HyperLink button;
				DateTime dateTime;
				String url;
				DataRowView dataRowView = (DataRowView)dataGridItem.DataItem;
				// Closed events lose the button cell entirely; for open events EventID, EventDate,
				// EventUrl, EventLocation, EventCost and EventStartTime must hold values that fit
				// these casts and conversions.
				if (!(bool)dataRowView.Row["EventOpen"])
				{
					dataGridItem.Cells[5].Visible = false;
				}
				else
				{
					eventID = dataRowView.Row["EventID"].ToString();
					dateTime = (DateTime)dataRowView.Row["EventDate"];
					// The target is EventUrl plus .aspx, with the event fields as query
					// parameters; for EventUrl "Herding" and EventID 7 it starts
					// Herding.aspx?EventID=7&EventDate=, and frmHerdingWithSytelio reads these
					// same parameter names.
					url = (string)dataRowView.Row["EventUrl"] + ".aspx?EventID=" + eventID + "&EventDate=" + Server.HtmlEncode(dateTime.ToString());
					url = url + "&EventLoc=" + Server.HtmlEncode((string)dataRowView.Row["EventLocation"]);
					url = url + "&EventCost=" + Server.HtmlEncode(dataRowView.Row["EventCost"].ToString());
					url = url + "&Eventtime=" + Server.HtmlEncode((string)dataRowView.Row["EventStartTime"]);
					button = new HyperLink();
					button.ID = "BtnClick";
					button.Text = "Open";
					button.NavigateUrl = url;
					button.Enabled = true;
					// Drops the control the ButtonColumn generated at index 0, so the cell holds
					// only the new HyperLink.
					dataGridItem.Cells[5].Controls.RemoveAt(0);
					dataGridItem.Cells[5].Controls.Add(button);
				}
			}
		}
	}
	
	/// <summary>
	/// Event detail page reached from the grid link; it shows the query-string details and sends
	/// the event id on to the registration form.
	/// </summary>
	public class frmHerdingWithSytelio : frmEventBase
	{
		public frmHerdingWithSytelio()
		{
		}

		/// <summary>
		/// Response.Redirect starts a new request, so the event id has to travel in the query
		/// string; HttpContext.Items would not carry over.
		/// </summary>
		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				Response.Redirect("HerdingRegister.aspx?eventid=" + this.txtEventID.Value);
			}
		}
		public void Page_Load(Object Sender, EventArgs e)
		{
			String eventID = Request["EventID"];
			String eventDate = Request["EventDate"];
			String eventCost = Request["EventCost"];
			String eventLoc = Request["EventLoc"];
			String eventTime = Request["Eventtime"];
			// txtEventID is a hidden field, so the id posts back and btnSubmit_Click can read it.
			this.txtEventID.Value = eventID;
			DateTime parsedDate;
			// A date that parses is shown in short date form, and any other text is shown as
			// received; in both cases it is HTML-encoded first.
			this.txtEventDate.Text = Server.HtmlEncode(DateTime.TryParse(eventDate, out parsedDate) ? parsedDate.ToShortDateString() : eventDate);
			this.txtEventLocation.Text = Server.HtmlEncode(eventLoc);
			this.txtEventCost.Text = Server.HtmlEncode(eventCost);
			this.txtStartTime.Text = Server.HtmlEncode(eventTime);
			HeadingMsg.Text = "Herding with Pat Example";
		}

		protected Label txtEventDate;

		protected Label txtEventLocation;

		protected Label txtEventCost;

		protected Label txtStartTime;
	}
	/// <summary>
	/// Editable registration form, first reached by the redirect that puts eventid in the query
	/// string; on a valid submit it hands every field to the validation page.
	/// </summary>
	public class frmHerdingRegister : frmEventBase
	{
		public frmHerdingRegister()
		{
		}

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				// Server.Transfer keeps the same HttpContext, so these Items entries are exactly
				// what the validation page reads, and keys such as addr, cit, postal and eml must
				// match there.
				Context.Items["country"] = this.txtcountry.Value;
				Context.Items["state"] = this.txtState.Text;
				Context.Items["fullname"] = this.txtfullname.Text;
				Context.Items["addr"] = this.txtaddress.Text;
				Context.Items["addr2"] = this.txtaddress2.Text;
				Context.Items["cit"] = this.txtcity.Text;
				Context.Items["state"] = this.txtState.Text;
				Context.Items["postal"] = this.txtzip.Text;
				Context.Items["phone"] = this.txtphone.Text;
				Context.Items["eml"] = this.txtemail.Text;
				Context.Items["dogname"] = this.txtdogname.Text;
				Context.Items["dogage"] = this.txtdogage.Text;
				Context.Items["dogbreed"] = this.txtdogbreed.Text;

				Context.Items["eventid"] = this.txtEventID.Value;
				Server.Transfer("HerdingRegister-Validate.aspx");
			}
		}

		public void Page_Load(Object Sender, EventArgs e)
		{
			// Fields are prefilled only on first load; on postback the text boxes keep the user's
			// edits from the posted form data.
			if(this.Page.IsPostBack == false)
			{
				String eventID;
				String cnn = System.Configuration.ConfigurationManager.AppSettings["DSN"];
				String country;
				String state;
				// Request[...] searches the query string, form, cookies and server variables;
				// after the redirect from the event page the query string carries only eventid, so
				// the other fields start null.
				country = Request["country"];
				state = Request["state"];
				String fullname = Request["fullname"];
				String address = Request["address"];
				String address2 = Request["address2"];
				String city = Request["city"];
				String zip = Request["zip"];
				String phone = Request["phone"];
				String email = Request["email"];
				String dogName = Request["dogname"];
				String dogAge = Request["dogage"];
				String dogBreed = Request["dogbreed"];

				eventID = Request["eventid"];
				
				// When Functions.Empty reports no country, both country and state take defaults,
				// replacing any state that was passed in.
				if (Functions.Empty(country))
				{
					country = "US";
					state = "AL";
				}
				
				this.txtcountry.Value = country;
				this.txtfullname.Text = fullname;
				this.txtState.Text = state;
				this.txtaddress.Text = address;
				this.txtaddress2.Text = address2;
				this.txtcity.Text = city;
				this.txtzip.Text = zip;
				CountryLabel.Text = Server.HtmlEncode(country);
				this.txtcountry.Value = country;
				this.txtEventID.Value = eventID;
				this.txtphone.Text = phone;
				this.txtemail.Text = email;
				this.txtdogname.Text = dogName;
				this.txtdogage.Text = dogAge;
				this.txtdogbreed.Text = dogBreed;
				msg.Text = "";
				msg.Visible = false;
				Page.SetFocus(this.txtfullname);

				// A non-empty msg parameter is shown as a red 14-point notice; otherwise msg stays
				// hidden and empty.
				String message = Request["msg"];
				if(Functions.Empty(message) == false)
				{
					msg.Text = Server.HtmlEncode(message);
					msg.Font.Size = (FontUnit) 14;
					msg.ForeColor = Color.Red;
					msg.Visible = true;
				}
			}
			// Set on every request, whether first load or postback.
			HeadingMsg.Text="Event Registration Form";
		}
	} 	

	/// <summary>
	/// Read-only confirmation page that shows the fields transferred from the registration form in
	/// labels and passes them on to the payment options page.
	/// </summary>
	public class frmHerdingRegisterValidate : frmEventLabels
	{
		public frmHerdingRegisterValidate()
		{
		}

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				// On postback the Label texts come back from view state, so they hold the
				// HTML-encoded strings set in Page_Load rather than the raw input; country and
				// event id come from hidden fields instead.
				Context.Items["country"] = this.txtcountry.Value;
				Context.Items["state"] = this.txtState.Text;
				Context.Items["fullname"] = this.txtfullname.Text;
				Context.Items["addr"] = this.txtaddress.Text;
				Context.Items["addr2"] = this.txtaddress2.Text;
				Context.Items["cit"] = this.txtcity.Text;
				Context.Items["state"] = this.txtState.Text;
				Context.Items["postal"] = this.txtzip.Text;
				Context.Items["phone"] = this.txtphone.Text;
				Context.Items["eml"] = this.txtemail.Text;
				Context.Items["dogname"] = this.txtdogname.Text;
				Context.Items["dogage"] = this.txtdogage.Text;
				Context.Items["dogbreed"] = this.txtdogbreed.Text;

				Context.Items["eventid"] = this.txtEventID.Value;
				Server.Transfer("HerdingRegister-PaymentOptions.aspx");
			}
		}

		public void Page_Load(Object Sender, EventArgs e)
		{
			if(this.Page.IsPostBack == false)
			{
				String cnn = System.Configuration.ConfigurationManager.AppSettings["DSN"];
				
				String country;
				String state;
				String fullname;
				String address;
				String address2;
				String city;
				String zip;
				String phone;
				String email;
				String dogName;
				String dogAge;
				String dogBreed;
				String eventID;

				// These casts read what frmHerdingRegister stored before Server.Transfer; a
				// missing key yields null, which the cast lets through.
				country = (String) Context.Items["country"];
				state = (String) Context.Items["state"];
				fullname = (String) Context.Items["fullname"];
				address = (String) Context.Items["addr"];
				address2 = (String) Context.Items["addr2"];
				city = (String) Context.Items["cit"];
				zip = (String) Context.Items["postal"];
				phone = (String) Context.Items["phone"];
				email = (String) Context.Items["eml"];
				dogName = (String) Context.Items["dogname"];
				dogAge = (String) Context.Items["dogage"];
				dogBreed = (String) Context.Items["dogbreed"];
				eventID = (String) Context.Items["eventid"];
				

				// Labels render Text without encoding, so each value is encoded here; the hidden
				// fields receive the raw values.
				this.txtfullname.Text = Server.HtmlEncode(fullname);
				this.txtState.Text = Server.HtmlEncode(state);
				this.txtaddress.Text = Server.HtmlEncode(address);
				this.txtaddress2.Text = Server.HtmlEncode(address2);
				this.txtcity.Text = Server.HtmlEncode(city);
				this.txtzip.Text = Server.HtmlEncode(zip);
				CountryLabel.Text = Server.HtmlEncode(country);
				this.txtcountry.Value = country;
				this.txtEventID.Value = eventID;
				this.txtphone.Text = Server.HtmlEncode(phone);
				this.txtemail.Text = Server.HtmlEncode(email);
				this.txtdogname.Text = Server.HtmlEncode(dogName);
				this.txtdogage.Text = Server.HtmlEncode(dogAge);
				this.txtdogbreed.Text = Server.HtmlEncode(dogBreed);
				msg.Text = "";
				msg.Visible = false;
				Page.SetFocus(this.txtfullname);

				String message = Request["msg"];
				if(Functions.Empty(message) == false)
				{
					msg.Text = Server.HtmlEncode(message);
					msg.Font.Size = (FontUnit) 14;
					msg.ForeColor = Color.Red;
					msg.Visible = true;
				}
			}
			HeadingMsg.Text="Example Kennel Club Event Confirmation";
		}
	} 	

	/// <summary>
	/// Creates the temporary registration and shows the payment choice; its hidden fields carry the
	/// data, amount and confirmation number to the money order page.
	/// </summary>
	public class frmHerdingRegisterPaymentOptions : frmEventBase
	{
		public frmHerdingRegisterPaymentOptions()
		{
		}

		protected void Paypal_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		/// <summary>
		/// Matches an image-click handler signature; it copies the hidden fields plus confnum and
		/// amt into Items before transferring.
		/// </summary>
		protected void btnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				Context.Items["country"] = this.ccountry.Value;
				Context.Items["state"] = this.cState.Value;
				Context.Items["fullname"] = this.cfullname.Value;
				Context.Items["addr"] = this.caddress.Value;
				Context.Items["addr2"] = this.caddress2.Value;
				Context.Items["cit"] = this.ccity.Value;
				Context.Items["state"] = this.cState.Value;
				Context.Items["postal"] = this.czip.Value;
				Context.Items["phone"] = this.cphone.Value;
				Context.Items["eml"] = this.cemail.Value;
				Context.Items["dogname"] = this.cdogname.Value;
				Context.Items["dogage"] = this.cdogage.Value;
				Context.Items["dogbreed"] = this.cdogbreed.Value;
				Context.Items["eventid"] = this.cEventID.Value;
				Context.Items["confnum"] = this.cConfNum.Value;
				Context.Items["amt"] = this.cAmt.Value;

				Server.Transfer("HerdingRegister-Money_Order.aspx");
			}
		}

		public void Page_Load(Object Sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				String dsn;
				String country;
				String state;
				String fullname;
				String address;
				String address2;
				String city;
				String zip;
				String phone;
				String email;
				String dogName;
				String dogAge;
				String dogBreed;
				String eventID;
				dsn = ConfigurationManager.AppSettings["DSN"];
				country = (String)this.Context.Items["country"];
				state = (String)this.Context.Items["state"];
				fullname = (String)this.Context.Items["fullname"];
				address = (String)this.Context.Items["addr"];
				address2 = (String)this.Context.Items["addr2"];
				city = (String)this.Context.Items["cit"];
				zip = (String)this.Context.Items["postal"];
				phone = (String)this.Context.Items["phone"];
				email = (String)this.Context.Items["eml"];
				dogName = (String)this.Context.Items["dogname"];
				dogAge = (String)this.Context.Items["dogage"];
				dogBreed = (String)this.Context.Items["dogbreed"];
				eventID = (string)this.Context.Items["eventid"];
				String confNum = "";
				// The event object gets the connection string, event id and contact fields before
				// WriteTempRegistration runs; the next two calls take ref arguments, so confNum,
				// eventCost and eventDate keep their empty, zero and default values unless those
				// calls overwrite them.
				CYTEBEXEvent cyteBexEvent = new CYTEBEXEvent();
				cyteBexEvent.ConnStr = dsn;
				cyteBexEvent.ID = eventID;
				cyteBexEvent.FullName = fullname;
				cyteBexEvent.Addr1 = address;
				cyteBexEvent.Addr2 = address2;
				cyteBexEvent.City = city;
				cyteBexEvent.State = state;
				cyteBexEvent.Postal = zip;
				cyteBexEvent.Phone = phone;
				cyteBexEvent.Email = email;
				cyteBexEvent.DogName = dogName;
				cyteBexEvent.DogAge = dogAge;
				cyteBexEvent.DogBreed = dogBreed;
				System.Decimal eventCost = 0;
				System.DateTime eventDate = default(System.DateTime);
				cyteBexEvent.WriteTempRegistration();
				cyteBexEvent.GetConfirmationNumber(ref confNum);
				cyteBexEvent.GetEventCost(ref eventCost, ref eventDate);
				// Format D is the current culture's long date pattern.
				this.txtEventDate.Text = eventDate.ToString("D");
				// total is eventCost raised by 5 percent, so a cost of 20 gives 21.00.
				System.Decimal total = eventCost * (System.Decimal)1.05;
				this.cfullname.Value = fullname;
				this.cState.Value = state;
				this.caddress.Value = address;
				this.caddress2.Value = address2;
				this.ccity.Value = city;
				this.czip.Value = zip;
				this.ccountry.Value = country;
				this.cEventID.Value = eventID;
				this.cphone.Value = phone;
				this.cemail.Value = email;
				this.cdogname.Value = dogName;
				this.cdogage.Value = dogAge;
				this.cdogbreed.Value = dogBreed;
				// cAmt holds eventCost itself as a string, and later pages read this value as amt.
				this.cAmt.Value = eventCost.ToString();
				this.cConfNum.Value = confNum;
				msg.Text = "";
				msg.Visible = false;
			}
			this.HeadingMsg.Text="Instant Sign Up!";
		}
		protected Label txtEventDate;

		protected HiddenField cfullname;

		protected HiddenField cState;

		protected HiddenField caddress;

		protected HiddenField caddress2;

		protected HiddenField ccity;

		protected HiddenField czip;

		protected HiddenField ccountry;

		protected HiddenField cEventID;

		protected HiddenField cphone;

		protected HiddenField cemail;

		protected HiddenField cdogname;

		protected HiddenField cdogage;

		protected HiddenField cdogbreed;

		protected HiddenField cAmt;

		protected HiddenField cConfNum;
	}
	/// <summary>
	/// Read-only money order page that sends the confirmation number, amount and payment method to
	/// the final page in a query string.
	/// </summary>
	public class frmHerdingRegisterMoney_order : frmEventLabels
	{
		public frmHerdingRegisterMoney_order()
		{
		}

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// The target query string is built and its values HTML-encoded before the validity
			// check; the final page reads confNum, amt and pmethod by these names.
			String destination = "HerdingRegister-After_Create.aspx?&confNum=" + this.Server.HtmlEncode(txtConfNum.Value) + "&amt=" + this.Server.HtmlEncode(txtAmt.Value);
			destination = destination + "&pmethod=" + this.Server.HtmlEncode(txtPmt.Value);
			if(Page.IsValid)
			{
				Server.Transfer(destination);
			}
		}

		public void Page_Load(Object Sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				String dsn;
				String country;
				String state;
				String fullname;
				String address;
				String address2;
				String city;
				String zip;
				String phone;
				String email;
				String dogName;
				String dogAge;
				String dogBreed;
				String eventID;
				String eventCost;
				String confNum;
				dsn = ConfigurationManager.AppSettings["DSN"];
				country = (String)this.Context.Items["country"];
				state = (String)this.Context.Items["state"];
				fullname = (String)this.Context.Items["fullname"];
				address = (String)this.Context.Items["addr"];
				address2 = (String)this.Context.Items["addr2"];
				city = (String)this.Context.Items["cit"];
				zip = (String)this.Context.Items["postal"];
				phone = (String)this.Context.Items["phone"];
				email = (String)this.Context.Items["eml"];
				dogName = (String)this.Context.Items["dogname"];
				dogAge = (String)this.Context.Items["dogage"];
				dogBreed = (String)this.Context.Items["dogbreed"];
				eventID = (String)this.Context.Items["eventid"];
				eventCost = (String)this.Context.Items["amt"];
				confNum = (String)this.Context.Items["confnum"];
				this.txtfullname.Text = Server.HtmlEncode(fullname);
				this.txtState.Text = Server.HtmlEncode(state);
				this.txtaddress.Text = Server.HtmlEncode(address);
				this.txtaddress2.Text = Server.HtmlEncode(address2);
				this.txtcity.Text = Server.HtmlEncode(city);
				this.txtzip.Text = Server.HtmlEncode(zip);
				this.CountryLabel.Text = Server.HtmlEncode(country);
				this.txtcountry.Value = country;
				this.txtEventID.Value = eventID;
				this.txtphone.Text = Server.HtmlEncode(phone);
				this.txtemail.Text = Server.HtmlEncode(email);
				this.txtdogname.Text = Server.HtmlEncode(dogName);
				this.txtdogage.Text = Server.HtmlEncode(dogAge);
				this.txtdogbreed.Text = Server.HtmlEncode(dogBreed);
				this.txtAmt.Value = eventCost;
				this.txtConfNum.Value = confNum;
				// MO is this page's payment method code; the hidden field carries it through the
				// postback to btnSubmit_Click.
				this.txtPmt.Value = "MO";
				Page.SetFocus(this.txtfullname);
			}
		}

		protected HiddenField txtAmt;

		protected HiddenField txtConfNum;

		protected HiddenField txtPmt;
	}

	/// <summary>
	/// Final page: it gathers the amount, confirmation number and payment method, hands them to the
	/// event object, and displays the confirmation number, name and event date.
	/// </summary>
	public class frmHerdingRegisterAfter_Create : frmEventBase
	{
		public frmHerdingRegisterAfter_Create()
		{
		}

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				Server.Transfer("TestMaster.aspx");
			}
		}

		public void Page_Load(Object Sender, EventArgs e)
		{
			String dsn;
			if (!Page.IsPostBack)
			{
				String eventCost;
				String confNum;
				String payMethod;
				// With the session flag set, the amount and confirmation number come from Session
				// with method PP, and all three keys are removed so a later load uses the request
				// values; otherwise pmethod, amt and confNum come from the request.
				if(Session["PayPal_redirected"] == (object)"true")
				{
					payMethod = "PP";
					eventCost = (string) Session["amt"];
					confNum = (string) Session["confnum"];
					Session.Remove("amt");
					Session.Remove("confnum");
					Session.Remove("PayPal_redirected");
				}
				else
				{
					payMethod = Request["pmethod"];
					eventCost = Request["amt"];
					confNum = Request["confNum"];
				}
				// Convert.ToDecimal returns 0 for a null string and throws FormatException for
				// text that is not a number in the current culture.
				Decimal amt = System.Convert.ToDecimal(eventCost);
				dsn = ConfigurationManager.AppSettings["DSN"];
				CYTEBEXEvent cyteBex = new CYTEBEXEvent();
				cyteBex.ConnStr = dsn;
				cyteBex.Amt = amt;
				cyteBex.Pmt = payMethod;
				// FullName and EventDate are read from the object only after these calls, so the
				// page shows whatever state the calls leave behind.
				cyteBex.MoveConfNumIntoProduction(confNum);
				cyteBex.sendEmails();
				this.txtConfNum.Text = Server.HtmlEncode(confNum);
				this.fullname.Text = Server.HtmlEncode(cyteBex.FullName);
				txtEventDate.Text = cyteBex.EventDate.ToString("D");
			}
			HeadingMsg.Text="Event Registration Form";
		}
		protected Label txtConfNum;

		protected Label fullname;

		protected Label txtEventDate;
	}

	/// <summary>
	/// Base for the event pages, giving each of them a heading label and a message label.
	/// </summary>
	public class frmBase : System.Web.UI.Page
	{
		public frmBase()
		{
		}
		protected Label HeadingMsg;

		protected Label msg;
	}

	/// <summary>
	/// Field set for editable pages: text boxes for input, with country and event id kept in hidden
	/// fields.
	/// </summary>
	public class frmEventBase : frmBase
	{
		public frmEventBase()
		{
		}

		protected TextBox txtfullname;

		protected TextBox txtState;

		protected TextBox txtaddress;

		protected TextBox txtaddress2;

		protected TextBox txtcity;

		protected TextBox txtzip;

		protected Label CountryLabel;

		protected HiddenField txtcountry;

		protected HiddenField txtEventID;

		protected TextBox txtphone;

		protected TextBox txtemail;

		protected TextBox txtdogname;

		protected TextBox txtdogage;

		protected TextBox txtdogbreed;
	}
	
	/// <summary>
	/// Same field names as frmEventBase, but as Labels, so display pages can reuse the same copying
	/// code with read-only output.
	/// </summary>
	public class frmEventLabels : frmBase
	{
		public frmEventLabels()
		{
		}

		protected Label txtfullname;

		protected Label txtState;

		protected Label txtaddress;

		protected Label txtaddress2;

		protected Label txtcity;

		protected Label txtzip;

		protected Label CountryLabel;

		protected HiddenField txtcountry;

		protected HiddenField txtEventID;

		protected Label txtphone;

		protected Label txtemail;

		protected Label txtdogname;

		protected Label txtdogage;

		protected Label txtdogbreed;
	}
}
