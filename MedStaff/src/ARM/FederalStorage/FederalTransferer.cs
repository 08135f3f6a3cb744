/*
 * Sends the staff schedule and then the employee list to a remote service, showing progress in a
 * modal task window. Run drives the whole sequence: connect, check the connection, send staff,
 * send employees (in chunks of CHUNK_SIZE when the list is larger), then Finish. Each Transfer
 * call encodes one batch, uploads it and polls the session state, recording every server response
 * in an XmlOperationContainer. Run aborts at the first failing stage and passes the container to
 * Finish, which shows its messages or errors. All window updates go through the dispatcher, and a
 * cancel flag set from the window stops both further updates and further uploads.
 */
namespace MedStaff.ARM.FederalStorage
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Threading;
	using System.ServiceModel;

	using MedStaff.ARM.UI;
	using MedStaff.ARM.Domain;
	using MedStaff.ARM.FederalService;
	using Employee = MedStaff.ARM.Domain.Employee;
	using StaffEntry = MedStaff.ARM.Domain.StaffEntry;

	using ServiceCore.Helpers;
	using ServiceCore.IO;

	using ARMCore;

	/// <summary>
	/// One instance handles one export run; Run uses blocking service calls and Thread.Sleep, so
	/// calling it on the UI thread would freeze the window it updates.
	/// </summary>
	public sealed class FederalTransferer
	{
		/// <summary>
		/// Lists of more than this many employees are split into chunks; a list of exactly 500
		/// still goes in one call.
		/// </summary>
		private const int CHUNK_SIZE = 500;

		private Core _core;
		private FederalStore _store;
		private Window _owner;
		private List<Employee> _employees;

		private TaskWindow _taskWindow;
		private TaskItemControl _currentTask;
		/// <summary>
		/// Set by the window's Cancelled event and read from the transfer loop; once true,
		/// InvokeTaskWindow drops every further UI update, including the ones Finish would make.
		/// </summary>
		private bool _isCancelled;

		private TaskItemControl _taskTestConnection;
		private TaskItemControl _taskTransferStaffData;
		private TaskItemControl _taskTransferEmployees;

		public FederalTransferer(FederalStore store, Window owner, List<Employee> employees)
		{
			this._core = Core.Instance;
			this._store = store;
			this._owner = owner;
			this._employees = employees;
		}

		#region Методы для работы с окном прогресса

		/// <summary>
		/// Runs the action synchronously on the dispatcher thread, so the caller waits until the
		/// window has been updated.
		/// </summary>
		private void InvokeTaskWindow(Action act)
		{
			if (!this._isCancelled)
			{
				Application.Current.Dispatcher.Invoke(act);
			}
		}

		private void CreateTaskWindow()
		{
			this._taskWindow = new TaskWindow();
			this._taskWindow.Owner = this._owner;
			this._taskWindow.Cancelled += new RoutedEventHandler(this.TaskWindow_Cancelled);
			this._taskTestConnection = this._taskWindow.AddTask("Установка соединения с сервисом", TaskStates.None);
			this._taskTransferStaffData = this._taskWindow.AddTask("Передача данных штатного расписания", TaskStates.None);
			this._taskTransferEmployees = this._taskWindow.AddTask("Передача данных сотрудников", TaskStates.None);
			this._taskWindow.ProgressIsIndeterminate = true;
			this._taskWindow.ProgressValue = 100;
			this._taskWindow.ProgressVisibility = Visibility.Visible;

			// ShowDialog is queued with BeginInvoke rather than called directly, so the Invoke
			// that created the window can return before the modal loop starts and Run can
			// continue.
			Application.Current.Dispatcher.BeginInvoke(
				new Action(() =>
				{
					this._taskWindow.ShowDialog();
				})
			);
		}

		private void TaskWindow_Cancelled(object sender, RoutedEventArgs e)
		{
			this._isCancelled = true;
		}

		private void BeginTask(TaskItemControl task)
		{
			this._currentTask = task;

			this.InvokeTaskWindow(
				new Action(() =>
				{
					task.State = TaskStates.Current;
				})
			);
		}

		/// <summary>
		/// With no task given it ends whichever task BeginTask last started. For Error and Warning
		/// states, and for Success with an exception, the tooltip shows errorMessage, falling back
		/// to the exception's message.
		/// </summary>
		private void EndTask(TaskItemControl task = null, TaskStates state = TaskStates.Success, Exception error = null, string errorMessage = null)
		{
			if (task == null)
			{
				task = this._currentTask;
			}

			if (task != null)
			{
				this.InvokeTaskWindow(
					new Action(() =>
					{
						task.State = state;
						if (state == TaskStates.Error)
						{
							task.StateItem.ToolTip = errorMessage ?? error.Message;
						}
						else if (state == TaskStates.Warning)
						{
							task.StateItem.ToolTip = errorMessage ?? error.Message;
						}
						else if (state == TaskStates.Success && error != null)
						{
							task.StateItem.ToolTip = errorMessage ?? error.Message;
						}
					})
				);
			}
		}

		private void EndTaskWithError(Exception error = null)
		{
			this.EndTask(null, TaskStates.Error, error);
		}

		private void TaskProgress(int current, int total)
		{
			this.InvokeTaskWindow(
				new Action(() =>
				{
					this._taskWindow.ProgressMaximum = total;
					this._taskWindow.ProgressValue = current;
				})
			);
		}

		private void TaskProgressMessage(string message)
		{
			this.InvokeTaskWindow(
				new Action(() =>
				{
					this._taskWindow.ProgressText = message;
				})
			);
		}
		#endregion

		#region Вспомогательные методы

		/// <summary>
		/// Collects the message of each exception in the InnerException chain; for a MedStaffFault
		/// fault it also walks the Detail.Inner chain, giving one line per level.
		/// </summary>
		private string GetExceptionMessage(Exception ex)
		{
			IndentedWriter iw = new IndentedWriter();
			while (ex != null)
			{
				iw.WriteLine(ex.Message);
				if (ex is FaultException<MedStaffFault>)
				{
					MedStaffFault fault = (ex as FaultException<MedStaffFault>).Detail;
					while (fault != null)
					{
						iw.WriteLine(fault.Message);
						fault = fault.Inner;
					}
				}
				ex = ex.InnerException;
			}
			return iw.ToString().Trim();
		}

		/// <summary>
		/// Logs the formatted text and the original exception, then returns a new exception
		/// carrying only that text, so later reporting in Finish shows the formatted message.
		/// </summary>
		private Exception OnException(string format, Exception ex)
		{
			string message = String.Format(format, this.GetExceptionMessage(ex));
			this._core.Log(message);
			this._core.Log(ex);

			return new Exception(message);
		}

		/// <summary>
		/// Closes the client when cancellation was requested, so callers only need to return when
		/// this gives true.
		/// </summary>
		private bool CheckCancel(ServiceClient client)
		{
			if (this._isCancelled)
			{
				client.Close();
			}
			return this._isCancelled;
		}

		private XmlRequest GenerateRequestInfo(string prefix, int count, string formatVersion)
		{
			string name = String.Format("{0} ({1}); ARM='{2}'; Format='{3}'", prefix, count, AssemblyInfo.Version, formatVersion);
			// The name is cut to 255 characters; "Employee 2/3 (500); ARM='…'; Format='2.0'"
			// normally fits well under that.
			if (name.Length > 255)
			{
				name = name.Substring(0, 255);
			}

			// RirXmlID identifies this particular upload in the session reports and the error log;
			// SessionID is the key used to poll its state.
			XmlRequest xmlInfo = new XmlRequest()
			{
				RirXmlID = Guid.NewGuid(),
				SessionID = Guid.NewGuid(),
				XmlName = name,
			};
			return xmlInfo;
		}
        
		/// <summary>
		/// Serializes the object with the application version and format version, then compresses
		/// the bytes into a string for the zipped service calls.
		/// </summary>
		private string Encode(object obj, string version, string formatVersion)
		{
			byte[] buf = DCSerializerHelper.SerializeWithVersion(obj, version, formatVersion, "ARM");
			return ZipEncodingHelper.Compress(buf);
		}

		private XmlResponse GetXmlError(ServiceClient client, Guid rirXmlID)
		{
			return client.GetXmlLog(rirXmlID);
		}

		/// <summary>
		/// Uploads one batch and waits for the server to report on it. It returns normally on
		/// success, on a verification or load error (after adding the server log to the container
		/// for the caller to check), or on cancellation; it throws only on a service failure or a
		/// timeout.
		/// </summary>
		private void Transfer<T>(ServiceClient client, ServiceMethod method, IList<T> data, XmlOperationContainer container, string prefix, string caption)
			where T : class
		{
			this.TaskProgressMessage("отправка данных");

			XmlRequest xmlInfo;
			if (method == ServiceMethod.PutStaff)
			{
				xmlInfo = this.GenerateRequestInfo(prefix, data.Count, "2.0");
				string encodedStr = this.Encode(data, AssemblyInfo.Version, "2.0");
				client.PutStaffZipped(encodedStr, xmlInfo);
			}
			else
			{
				xmlInfo = this.GenerateRequestInfo(prefix, data.Count, "2.0");
				string encodedStr = this.Encode(data, AssemblyInfo.Version, "2.0");
				client.PutEmployeeZipped(encodedStr, xmlInfo);
			}

			bool endOfTask = false;
			Guid sessionID = xmlInfo.SessionID;
			Guid rirXmlID = xmlInfo.RirXmlID;

			// Back-off: each delay is used one more time than the previous one before doubling,
			// giving 1×1 s, 2×2 s, 3×4 s, 4×8 s, 5×16 s and 6×32 s over the 21 passes, about 321
			// seconds of waiting in all.
			int sleep = 1000;
			int times = 0;
			int maxTimes = 1;

			for (int i = 0; !endOfTask && i < 21; i++)
			{
				if (this._isCancelled)
				{
					return;
				}

				var sessionState = client.GetSessionState(sessionID);
				if (sessionState != null && sessionState.Reports != null && sessionState.Reports.Count > 0)
				{
					#region Обработка состояния запроса
					foreach (var report in sessionState.Reports)
					{
						// Only the report for this upload counts; other reports in the same
						// session are ignored.
						if (Object.Equals(report.RirXmlID, rirXmlID))
						{
							switch (report.State)
							{
								case XmlStatusState.Sent:
									this.TaskProgressMessage("данные отправлены");
									break;
								case XmlStatusState.VerificationInProgress:
									this.TaskProgressMessage("данные проверяются");
									break;
								case XmlStatusState.LoadInProgress:
									this.TaskProgressMessage("данные загружаются");
									break;
								// Returning instead of throwing leaves the decision to the caller,
								// which tests container.HasErrors after the call.
								case XmlStatusState.VerificationError:
									this.TaskProgressMessage("ошибка проверки");
									container.Add(xmlInfo, this.GetXmlError(client, rirXmlID), caption);
									return;
								case XmlStatusState.LoadError:
									this.TaskProgressMessage("ошибка загрузки");
									container.Add(xmlInfo, this.GetXmlError(client, rirXmlID), caption);
									return;
								case XmlStatusState.Loaded:
									this.TaskProgressMessage("данные загружены");
									container.Add(xmlInfo, this.GetXmlError(client, rirXmlID), caption);
									break;
							}
							// Loaded also stores the server log, since it may carry informational
							// messages shown by ShowContainer.
							if (report.State == XmlStatusState.Loaded)
							{
								endOfTask = true;
								break;
							}
						}
					}
					#endregion
				}

				if (!endOfTask)
				{
					Thread.Sleep(sleep);

					times++;
					if (times == maxTimes)
					{
						sleep *= 2;
						times = 0;
						maxTimes++;
					}
				}
			}
			// Reached when all 21 polls pass without a Loaded or error state.
			if (!endOfTask)
			{
				throw new Exception(String.Format("превышено время ожидания ответа от ЦХД, пожалуйста, повторите попытку позже.{0}В случае регулярного возникновения ошибки просьба обратиться в службу технической поддержки.", Environment.NewLine));
			}
		}

		/// <summary>
		/// Builds separate message and error texts, each section headed by the operation's caption,
		/// and leaves a text null when there is nothing to show.
		/// </summary>
		private void ShowContainer(XmlOperationContainer container)
		{
			StringBuilder sbMessages = new StringBuilder();
			StringBuilder sbErrors = new StringBuilder();
			bool hasMessages = false;
			bool hasErrors = false;

			foreach (var operation in container.Operations)
			{
				if (operation.Response != null)
				{
					if (operation.Response.Messages != null && operation.Response.Messages.Count > 0)
					{
						hasMessages = true;
						sbMessages.AppendLine();
						sbMessages.AppendLine(String.Format("======== {0} ========", operation.Caption));
						sbMessages.AppendLine();

						foreach (var msg in operation.Response.Messages)
						{
							sbMessages.AppendLine(msg.Message);
						}
					}
					if (operation.Response.Errors != null && operation.Response.Errors.Count > 0)
					{
						hasErrors = true;
						sbErrors.AppendLine();
						sbErrors.AppendLine(String.Format("======== {0} ========", operation.Caption));
						sbErrors.AppendLine();

						foreach (var msg in operation.Response.Errors)
						{
							sbErrors.AppendLine(msg.Message);
						}
					}
				}
			}

			this.InvokeTaskWindow(
				new Action(() =>
				{
					this._taskWindow.MessageMode = TaskMessageMode.Complex;
					this._taskWindow.MessageText = hasMessages ? sbMessages.ToString().Trim() : null;
					this._taskWindow.MessageErrorText = hasErrors ? sbErrors.ToString().Trim() : null;
				})
			);
		}

		/// <summary>
		/// Without an exception, an empty container gives a plain success message; otherwise its
		/// messages and errors are shown. With an exception, the current task is marked as failed
		/// and the container is preferred over the exception text when it holds server errors.
		/// </summary>
		private void Finish(XmlOperationContainer container, Exception ex = null)
		{
			if (ex == null)
			{
				if (container == null || container.IsEmpty)
				{
					this.InvokeTaskWindow(
						new Action(() =>
						{
							this._taskWindow.ProgressVisibility = Visibility.Collapsed;
							this._taskWindow.MessageMode = TaskMessageMode.Success;
							this._taskWindow.MessageText = "Экспорт завершен";
						})
					);
				}
				else
				{
					this.ShowContainer(container);
				}
				this._core.Log("Данные успешно переданы в ЦХД");
			}
			else
			{
				this.EndTaskWithError(ex);
				this.InvokeTaskWindow(
					new Action(() =>
					{
						this._taskWindow.ProgressVisibility = Visibility.Collapsed;
						if (container != null && container.HasErrors)
						{
							this.ShowContainer(container);
						}
						else
						{
							this._taskWindow.MessageMode = TaskMessageMode.Error;
							this._taskWindow.MessageErrorText = GetExceptionMessage(ex);
						}
					})
				);
				this._core.Log("Передача данных в ЦХД завершилась с ошибкой");
			}

			this.InvokeTaskWindow(
				new Action(() =>
				{
					this._taskWindow.UpdateLayout();
					// A maximized owner's Left and Top do not describe its on-screen position, so
					// the work area's origin is used to center the window instead.
					if (this._owner.WindowState == WindowState.Maximized)
					{
						this._taskWindow.Left = SystemParameters.WorkArea.Left + (this._owner.ActualWidth - this._taskWindow.ActualWidth) / 2;
						this._taskWindow.Top = SystemParameters.WorkArea.Top + (this._owner.ActualHeight - this._taskWindow.ActualHeight) / 2;
					}
					else
					{
						this._taskWindow.Left = this._owner.Left + (this._owner.ActualWidth - this._taskWindow.ActualWidth) / 2;
						this._taskWindow.Top = this._owner.Top + (this._owner.ActualHeight - this._taskWindow.ActualHeight) / 2;
					}
					this._taskWindow.StateFinish();
				})
			);
		}
		#endregion

		/// <summary>
		/// Each stage catches its own exception, aborts the client, reports through OnException and
		/// Finish, and returns, so later stages never run after a failure.
		/// </summary>
		public void Run()
		{
			// The window is created on the dispatcher thread because WPF windows must belong to
			// the UI thread.
			this.InvokeTaskWindow(this.CreateTaskWindow);

			int employeesCount = this._employees.Count;
			var netSettings = this._core.GetUISettings().NetworkSettings;

			#region Подключение к сервису через ServiceClient
			ServiceClient client;
			try
			{
				client = this._store.GetClient(netSettings);
			}
			catch (Exception ex)
			{
				ex = this.OnException("Ошибка при попытке установить соединение с сервисом: {0}", ex);
				this.Finish(null, ex);
				return;
			}

			try
			{
				this.BeginTask(this._taskTestConnection);
				string result = client.TestConnection();

				// Any reply other than "OK" (compared ignoring case) is treated as a failed
				// connection.
				if (!String.Equals(result, "OK", StringComparison.InvariantCultureIgnoreCase))
				{
					throw new Exception(String.Format("Сервис вернул неожиданный ответ TestConnection: '{0}'", result));
				}

				this.EndTask();
			}
			catch (Exception ex)
			{
				client.Abort();
				ex = this.OnException("Ошибка при попытке установить соединение с сервисом: {0}", ex);
				this.Finish(null, ex);
				return;
			}
			// A cancel during a stage is only acted on here, between stages; the stage itself is
			// not interrupted except inside Transfer's polling loop.
			if (this.CheckCancel(client))
			{
				return;
			}

			#endregion

			XmlOperationContainer container = new XmlOperationContainer();	// контейнер результатов

			#region Штатное расписание
			try
			{
				this.TaskProgressMessage(null);
				this.BeginTask(this._taskTransferStaffData);

				// The staff data comes from the core, not from the list given to the constructor.
				this.Transfer<StaffEntry>(client, ServiceMethod.PutStaff, this._core.Staff, container, "Staff", "Штатное расписание");
				// Transfer does not throw on server-side data errors, so this check is what stops
				// the export before employees are sent.
				if (container.HasErrors)
				{
					throw new Exception("ошибка в данных");
				}

				this.EndTask();
			}
			catch (Exception ex)
			{
				client.Abort();
				ex = this.OnException("Ошибка при передаче штатного расписания: {0}", ex);
				this.Finish(container, ex);
				return;
			}
			if (this.CheckCancel(client))
			{
				return;
			}
			#endregion

			#region Сотрудники

			try
			{
				this.TaskProgressMessage(null);
				this.BeginTask(this._taskTransferEmployees);

				if (employeesCount > CHUNK_SIZE)
				{
					List<Employee> chunk = null;
					ChunkReader<Employee> reader = new ChunkReader<Employee>(this._employees, CHUNK_SIZE);
					int chunksCount = reader.ChunksCount;
					for (int i = 0; i < chunksCount; i++)
					{
						// Progress is reported before each chunk, so the bar shows completed
						// chunks; the final call after the loop fills it.
						this.TaskProgress(i, chunksCount);
						reader.Read(ref chunk);
						this.Transfer<Employee>(client, ServiceMethod.PutEmployee, chunk, container, String.Format("Employee {0}/{1}", i + 1, chunksCount), String.Format("Сотрудники, часть {0} из {1}", i + 1, chunksCount));
						if (this.CheckCancel(client))
						{
							return;
						}
					}
					this.TaskProgress(chunksCount, chunksCount);
				}
				else
				{
					this.Transfer<Employee>(client, ServiceMethod.PutEmployee, this._employees, container, "Employee", "Сотрудники");
				}
				
				if (container.HasErrors)
				{
					throw new Exception("ошибка в данных");
				}

				this.EndTask();
			}
			catch (Exception ex)
			{
				client.Abort();
				ex = this.OnException("Ошибка при передаче сотрудников: {0}", ex);
				this.Finish(container, ex);
				return;
			}
			#endregion

			// The client is closed only on this full-success path; failure paths use Abort
			// instead.
			client.Close();

			this.Finish(container);
		}

		private delegate void PutMethodDelegate(string encodedString, XmlRequest xmlInfo);
	}

	/// <summary>
	/// Pairs one upload request with the server log returned for it, under a caption shown to the
	/// user.
	/// </summary>
	public class XmlOperation
	{
		public string Caption { get; set; }
		public XmlRequest Request { get; set; }
		public XmlResponse Response { get; set; }

		public XmlOperation(XmlRequest request, XmlResponse response, string caption)
		{
			this.Request = request;
			this.Response = response;
			this.Caption = caption;
		}
	}

	/// <summary>
	/// Collects the results of every upload in one run; both properties read Response directly, so
	/// every added operation must have a non-null response.
	/// </summary>
	public class XmlOperationContainer
	{
		public List<XmlOperation> Operations { get; private set; }

		public bool HasErrors
		{
			get
			{
				// True as soon as any operation has at least one error entry.
				return this.Operations.Any(e => e.Response.Errors != null && e.Response.Errors.Count > 0);
			}
		}

		public bool IsEmpty
		{
			get
			{
				// True when no operation has messages or errors, including when nothing was added
				// at all.
				return this.Operations.All(e => (e.Response.Messages == null || e.Response.Messages.Count == 0)
					&& (e.Response.Errors == null || e.Response.Errors.Count == 0));
			}
		}

		public XmlOperationContainer()
		{
			this.Operations = new List<XmlOperation>();
		}

		public void Add(XmlRequest request, XmlResponse response, string caption)
		{
			this.Operations.Add(new XmlOperation(request, response, caption));
		}
	}
}
