using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebTests.Async
{
	public class AsyncForm : System.Web.UI.Page
	{
		public const string SESS_PARAM_OPERATION = "__asyncOperation";
		public const string SESS_PARAM_RESULT = "__asyncResult";
		public const string SESS_PARAM_DELEGATE = "__asyncDelegate";

		protected AsyncOperation Operation
		{
			get { return (AsyncOperation)Session[SESS_PARAM_OPERATION] ; }
			set { Session[SESS_PARAM_OPERATION] = value; }
		}

		protected AsyncOperation.AsyncHandler DelegateHandler
		{
			get { return (AsyncOperation.AsyncHandler)Session[SESS_PARAM_DELEGATE] ; }
			set { Session[SESS_PARAM_DELEGATE] = value; }
		}

		protected IAsyncResult OperationResult
		{
			get
			{ 
				if(Session[SESS_PARAM_RESULT] == null && Operation != null)
				{
					// create delegate and begin invoke 
					DelegateHandler = new AsyncOperation.AsyncHandler(Operation.DoSomething);
					// The IAsyncResult and delegate stay in session so a later request can call
					// EndInvoke; this assumes in-process session state.
					Session[SESS_PARAM_RESULT] = DelegateHandler.BeginInvoke("test data", null, null);
				}
				return (IAsyncResult)Session[SESS_PARAM_RESULT] ; 
			}
		}

		protected bool KeepPolling
		{
			// A missing flag is stored as false, so polling stays off until the first visit sets
			// it.
			get { if(Session["poll"] == null ) Session["poll"] = false; return (bool)Session["poll"] ; }
			set { Session["poll"] = value; }
		}
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Operation == null)
			{
				// create an expensive operation and stick it in session
				Operation = new AsyncOperation();
				// begin it now, so the result is ready 25 seconds after this first visit
				IAsyncResult started = OperationResult;
				KeepPolling = true;
				Response.Write("Started AsyncOperation");
			}
			else if(KeepPolling)
			{
				if(OperationResult.IsCompleted)
				{
					// EndInvoke runs once, after which polling stops; the finished result is not
					// stored, so later visits write nothing.
					string data = DelegateHandler.EndInvoke(OperationResult);
					KeepPolling = false;
					Response.Write(string.Format("Result: {0}", data));
				}
				else
				{
					Response.Write("Processing");
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
