/*
 * Keeps a WPF application up to date by polling a WCF update service, downloading a zipped release
 * and restarting into its installer. A single instance owns one DispatcherTimer and one bound
 * button, with an optional busy indicator. Refresh loads the network settings and starts a check,
 * and the timer repeats it. Button clicks move the state from HasNewVersion through Downloading to
 * NewVersionDownloaded. Service calls are asynchronous: their completion handlers store results in
 * the shared StateObject, switch _state, clear _isBusy and push UI updates through the application
 * dispatcher.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using ARMCore;
using ARMCore.UI;
using ARMCore.UI.Controls;
using Ionic.Zip;
using MedStaff.ARM.InterService;

namespace MedStaff.ARM
{
    public class AutoUpdateManager
    {
        #region StateObject class

        /// <summary>
        /// Carries data across the asynchronous steps of one update cycle. LatestVersion is set
        /// when the version check completes; Directory and ExePath are set once the archive has
        /// been extracted. Each check that starts replaces it with a fresh instance.
        /// </summary>
        public class StateObject
        {
            public ARMVersionInfo LatestVersion { get; set; }
            /// <summary>
            /// Null when the archive held no .exe entry; Button_Click then opens Directory instead
            /// of launching an installer.
            /// </summary>
            public string ExePath { get; set; }
            public string Directory { get; set; }
        } // end of StateObject class

        #endregion
        #region Enums

        /// <summary>
        /// Decides what a button click does: Checking and None are ignored by Button_Click, and
        /// Error hides the button.
        /// </summary>
        public enum AutoUpdateManagerState
        {
            None,
            Checking,
            HasNewVersion,
            Downloading,
            NewVersionDownloaded,
            Error
        }

        #endregion Enums
        #region Constants

        /// <summary>
        /// In minutes. It is both the timer interval and the minimum age of the last check before a
        /// non-forced check may proceed.
        /// </summary>
        private const double CHECK_INTERVAL = 60d;



        private const string ERROR_CHECK_UPDATE = "Ошибка при проверке наличия обновлений АРМа: {0}";
        private const string ERROR_DOWNLOAD_UPDATE = "Ошибка при загрузке обновления АРМа: {0}";
        private const string WAIT_DOWNLOAD = "Пожалуйста, подождите, пока идет загрузка обновления";

        #endregion Constants
        #region Fields

        private AutoUpdateManagerState _state = AutoUpdateManagerState.None;
        
        private StateObject _stateObj;
        
        /// <summary>
        /// Parsed once from the assembly version; IsNewer compares every reported version against
        /// it.
        /// </summary>
        private Version _currentARMVersion;
        

        #region wpf_controls
        private DispatcherTimer _checkTimer;
        /// <summary>
        /// Cached delegates passed to Dispatcher.Invoke, so the completion handlers run their UI
        /// updates on the UI thread.
        /// </summary>
        private Action _delShowNewUpdateInfo;
        private Action _delShowDownloadInfo;

        /// <summary>
        /// Set while a check or download request is outstanding, and cleared by its completion
        /// handler or catch block, so timer ticks do not start overlapping requests.
        /// </summary>
        private bool _isBusy = false;
        private DateTime _lastCheckTime;

        #endregion wpf_controls

        private Button _button;
        private TextBlock _buttonTextBlock;
        private BusyIndicator _busy;
        /// <summary>
        /// Assigned by Refresh. GetClient falls back to it when no settings are passed, so
        /// GetClient throws if called without settings before Refresh has assigned it.
        /// </summary>
        NetworkSettings _settings;
        string _updatesPath;


        #endregion Fields

        #region Properties

        /// <summary>
        /// Root under which each update is extracted into a folder named after its version; when
        /// null, the application base directory is used.
        /// </summary>
        public string UpdatesPath
        {
            get { return _updatesPath; }
            set { _updatesPath = value; }
        }

        #endregion Properties

        #region Singleton init

        /// <summary>
        /// Private, so Instance is the only way to create it. The timer is configured here but is
        /// started only by CheckNewVersion.
        /// </summary>
        private AutoUpdateManager()
        {
            _currentARMVersion = Version.Parse(AssemblyInfo.Version);

            _checkTimer = new DispatcherTimer();
            _checkTimer.Interval = TimeSpan.FromMinutes(CHECK_INTERVAL);
            _checkTimer.Tick += new EventHandler(CheckTimer_Tick);
            _lastCheckTime = DateTime.MinValue;

            _delShowNewUpdateInfo = ShowNewUpdateInfo;
            _delShowDownloadInfo = ShowDownloadInfo;
        }

        #endregion Singleton init

        #region Events

        /// <summary>
        /// Raised after the user confirms installation, once an Exit handler that starts the
        /// downloaded executable is attached to the application; the installer runs only if the
        /// application then exits.
        /// </summary>
        public event EventHandler OnRestart;
        private void RaiseOnRestart()
        {
            if(OnRestart != null)
                OnRestart(this, EventArgs.Empty);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Creates a service client from the "Inter" endpoint configuration and sets the
        /// process-wide default web proxy from the settings. A proxy is installed only when
        /// UseProxy is set and both a non-blank host and a non-zero port are given. Credentials are
        /// attached only when authentication is on and the trimmed login is non-empty. With
        /// UseProxy off the default proxy is cleared; with UseProxy on but no host or port, the
        /// previous default stays.
        /// </summary>
        private InterService.ServiceClient GetClient(NetworkSettings settings = null)
        {
            // Turns off the Expect: 100-continue handshake for all HTTP requests made by this
            // process.
            System.Net.ServicePointManager.Expect100Continue = false;
            var client = new InterService.ServiceClient("Inter");
            if (settings == null) settings = _settings;
            if (settings.UseProxy)
            {
                var host = (settings.ProxyHost ?? "").Trim();
                if (host.Length > 0 && settings.ProxyPort != 0)
                {
                    var proxy = new System.Net.WebProxy(settings.ProxyHost, settings.ProxyPort);
                    System.Net.WebRequest.DefaultWebProxy = proxy;

                    if (settings.UseProxyAuthentication)
                    {
                        var login = (settings.ProxyUserName ?? "").Trim();
                        if (login.Length > 0)
                        {
                            var password = (settings.ProxyPassword ?? "").Trim();
                            proxy.Credentials = new System.Net.NetworkCredential(login, password);
                        }
                    }
                }
            }
            else
            {
                System.Net.WebRequest.DefaultWebProxy = null;
            }

            return client;
        }
        private bool IsNewer(ARMVersionInfo info)
        {
            Version lv;
            if(Version.TryParse(info.Version, out lv))
            {
                if(lv.Major > _currentARMVersion.Major) return true;
                if(lv.Major == _currentARMVersion.Major)
                {
                    if(lv.Minor > _currentARMVersion.Minor) return true;
                    if(lv.Minor == _currentARMVersion.Minor)
                    {
                        if((lv.Build == -1 ? 0 : lv.Build) == (_currentARMVersion.Build == -1 ? 0 : _currentARMVersion.Build))
                        {
                            if((lv.Revision == -1 ? 0 : lv.Revision) > (_currentARMVersion.Revision == -1 ? 0 : _currentARMVersion.Revision))
                                return true;
                        }
                        else
                        {
                            if(lv.Build > _currentARMVersion.Build) return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Logs the failure and switches to Error. On the UI thread it then puts the message and a
        /// click-to-hide hint in the button tooltip, labels the button as an error and stops the
        /// busy indicator. Callers reset _isBusy themselves.
        /// </summary>
        private void OnException(string format, Exception ex)
        {
            var message = string.Format(format, ex.Message);
            Core.Instance.Log(message);
            Core.Instance.Log(ex);

            _state = AutoUpdateManagerState.Error;
            // Invoke runs the update synchronously, so it works from both the UI thread and
            // service callback threads.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var tt = new TextBlock();
                tt.Inlines.Add(new Run(message));
                tt.Inlines.Add(new LineBreak());
                tt.Inlines.Add(new Run("Нажмите на кнопку, чтобы скрыть информацию об ошибке") { FontStyle = FontStyles.Italic });
                this._button.ToolTip = new ToolTip() { Content = tt };
                this._buttonTextBlock.Text = "Ошибка!";
                if (this._busy != null) this._busy.IsBusy = false;
            }), null);
        }
                        
        /// <summary>
        /// Checks service for newest ARM version
        /// </summary>
        /// <param name="force">true - always check; false - check every hour</param>
        private void CheckNewVersion(bool force)
        {
            // The timer is stopped for the whole call and started again at the end, which restarts
            // its full interval after every call.
            _checkTimer.Stop();
            if (!_isBusy)
            {
                // A non-forced check runs when no check time is recorded or the last one is more
                // than CHECK_INTERVAL minutes old.
                if (force ||
                    (_lastCheckTime == DateTime.MinValue || (DateTime.Now.Subtract(_lastCheckTime).TotalMinutes > CHECK_INTERVAL)))
                {
                    _isBusy = true;
                    _state = AutoUpdateManagerState.Checking;

                    // Starting a new cycle discards any previously found version and download
                    // paths.
                    _stateObj = new StateObject();
                    try
                    {
                        var client = GetClient();
                        client.ARMGetCurrentVersionCompleted += new EventHandler<ARMGetCurrentVersionCompletedEventArgs>(Client_ARMGetCurrentVersionCompleted);
                        // Returns at once; the result arrives in
                        // Client_ARMGetCurrentVersionCompleted, which clears _isBusy.
                        client.ARMGetCurrentVersionAsync();
                    }
                    catch(Exception ex)
                    {
                        OnException(ERROR_CHECK_UPDATE, ex);
                        _isBusy = false;
                    }
                }
            }
            _checkTimer.Start();
        }
        /// <summary>
        /// Requests the archive for the version found by the last check, so _stateObj.LatestVersion
        /// must already be set. In the foreground case progress is shown on the button when no busy
        /// indicator is bound, otherwise through the indicator. A client passed in is reused;
        /// otherwise a new one is created.
        /// </summary>
        private void DownloadUpdate(bool isBackground, InterService.ServiceClient client = null)
        {
            _isBusy = true;
            _state = AutoUpdateManagerState.Downloading;

            if(!isBackground)
            {
                if(this._busy == null)
                {
                    this._button.ToolTip = new Run(WAIT_DOWNLOAD) { FontStyle = FontStyles.Italic };
                    this._buttonTextBlock.Text = "Идет загрузка обновления...";
                }
                else
                {
                    this._busy.BusyContent = WAIT_DOWNLOAD;
                    this._busy.IsBusy = true;
                }
            }

            try
            {
                if(client == null) client = GetClient();
                    client.ARMGetDataCompleted += new EventHandler<ARMGetDataCompletedEventArgs>(Client_ARMGetDataCompleted);
                // The downloaded stream is handled by Client_ARMGetDataCompleted.
                client.ARMGetDataAsync(_stateObj.LatestVersion.ID);
            }
            catch(Exception ex)
            {
                OnException(ERROR_DOWNLOAD_UPDATE, ex);
                _isBusy = false;
            }
        }
        /// <summary>
        /// Checks that the update service is reachable, optionally with settings that have not been
        /// saved yet, and reports the outcome through act. The callback travels as the async user
        /// state so the completion handler can find it. It receives false with the error text both
        /// for failures raised here and for failures reported on completion.
        /// </summary>
        public void TestConnection(Action<bool, string> act, NetworkSettings settings = null)
        {
            InterService.ServiceClient client = null;
            try
            {
                client = GetClient(settings);
                client.TestConnectionCompleted += Client_TestConnectionCompleted;
                client.TestConnectionAsync(act);
            }
            catch(Exception ex)
            {
                if(client != null) client.Abort();

                var message = string.Format("Ошибка при проверке соединения с сервисом обновления: {0}", ex.Message);
                Core.Instance.Log(message);
                Core.Instance.Log(ex);
                act(false, message);
            }
        }
        /// <summary>
        /// Closes the client on success and aborts it on error. If the sender is not a
        /// ServiceClient, the callback is not invoked at all.
        /// </summary>
        private void Client_TestConnectionCompleted(object sender, TestConnectionCompletedEventArgs e)
        {
            var act = e.UserState as Action<bool, string>;
            var client = sender as InterService.ServiceClient;
            if(client != null)
            {
                if(e.Error == null)
                {
                    client.Close();
                    act(true, "Соединение успешно установлено");
                }
                else
                {
                    client.Abort();

                    var message = string.Format("Ошибка при проверке соединения с сервисом обновления: {0}", e.Error.Message);
                    Core.Instance.Log(message);
                    Core.Instance.Log(e.Error);
                    act(false, message);
                }
            }
        }

        private void CheckTimer_Tick(object sender, EventArgs e)
        {
            //check for every hour
            CheckNewVersion(false);
        }

        /// <summary>
        /// Acts on _state. HasNewVersion starts a foreground download. NewVersionDownloaded either
        /// opens the extracted folder, when there is no executable, or asks to close the
        /// application and run the installer. Error hides the button. ShowDownloadInfo also calls
        /// this with null arguments to go straight to installation when a busy indicator is bound.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ExitEventHandler restartExitEventHandler = null;
            switch (_state)
            {
                case AutoUpdateManagerState.HasNewVersion:
                    DownloadUpdate(false);
                    break;
                case AutoUpdateManagerState.NewVersionDownloaded:
                    // True when no busy indicator is bound. It chooses the wording of the
                    // confirmation and whether the button is shown again after a refusal.
                    var result = this._busy == null;
                    if(_stateObj.ExePath == null)
                    {
                        System.Diagnostics.Process.Start(_stateObj.Directory);
                        _state = AutoUpdateManagerState.None;
                        _button.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        if(MessageBoxHelper.AskYesNo(result ? "Внимание! Перед запуском обновления АРМ будет закрыт.\r\nПродолжить?" : "Обновление загружено. Для установки требуется закрыть АРМ.\r\nПродолжить?", null, MessageBoxImage.Exclamation))
                        {
                            var app = Application.Current;
                            if(restartExitEventHandler == null)
                                restartExitEventHandler = new ExitEventHandler((_s, _e) =>
                                {
                                    //перемещаемся в директорию, иначе апдейтер может не обновиться, в зависимости от системы
                                    var newProcess = new System.Diagnostics.ProcessStartInfo(_stateObj.ExePath) { WorkingDirectory = _stateObj.Directory  };
                                    System.Diagnostics.Process.Start(newProcess);
                                });

                            // The installer is started from the Exit event, once the application
                            // is shutting down, with the update folder as its working directory.
                            app.Exit += restartExitEventHandler;
                            RaiseOnRestart();
                        }
                        else if(result)
                        {
                            this._button.Visibility = Visibility.Visible;
                        }
                    }
                    break;
                case AutoUpdateManagerState.Downloading:
                    break;
                case AutoUpdateManagerState.Error:
                    _button.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        #region InterService.Service async methods

        /// <summary>
        /// Stores the reported version even when it is not newer. A newer version switches to
        /// HasNewVersion, closes the client and shows the offer on the UI thread. A null or
        /// not-newer result returns to None. Errors go through OnException and abort the client,
        /// and _isBusy is cleared in every case.
        /// </summary>
        private void Client_ARMGetCurrentVersionCompleted(object sender, ARMGetCurrentVersionCompletedEventArgs e)
        {
            var client = sender as InterService.ServiceClient;
            if (client != null)
            {
                if (e.Error == null)
                {
                    var lv = e.Result;
                    _stateObj.LatestVersion = lv;
                    if (lv != null && IsNewer(lv))
                    {
                        _state = AutoUpdateManagerState.HasNewVersion;
                        client.Close();
                        Application.Current.Dispatcher.Invoke(_delShowNewUpdateInfo, null);
                    }
                    else _state = AutoUpdateManagerState.None;
                }
                else
                {
                    OnException(ERROR_CHECK_UPDATE, e.Error);
                    client.Abort();
                }
            }
            _isBusy = false;
        }
        /// <summary>
        /// Copies the downloaded stream to a temporary file, then extracts the zip into
        /// &lt;UpdatesPath or base directory&gt;\&lt;version&gt;. The version folder and every
        /// entry path are first checked with IsInsideFolder. A version such as "..\x" or an entry
        /// such as "..\..\a.dll" raises InvalidDataException, and nothing is extracted. The first
        /// entry whose extension is .exe, compared without regard to case, becomes the installer
        /// path.
        /// </summary>
        private void Client_ARMGetDataCompleted(object sender, ARMGetDataCompletedEventArgs e)
        {
            var client = sender as InterService.ServiceClient;
            if (client != null)
            {
                if (e.Error == null)
                {
                    try
                    {
                        var basepath = _updatesPath ?? AppDomain.CurrentDomain.BaseDirectory;
                        var outpath = System.IO.Path.Combine(basepath, _stateObj.LatestVersion.Version);
                        if (!IsInsideFolder(basepath, outpath))
                            throw new InvalidDataException(string.Format("Недопустимый номер версии: {0}", _stateObj.LatestVersion.Version));
                        if (!System.IO.Directory.Exists(outpath)) System.IO.Directory.CreateDirectory(outpath);

                        var outfile = System.IO.Path.GetTempFileName();
                        using (var s = e.Result)
                        {
                            using (var f = File.Create(outfile))
                            {
                                s.CopyTo(f);
                                f.Close();
                            }
                            s.Close();
                        }

                        string exe = null;
                        using (var z = ZipFile.Read(outfile))
                        {
                            foreach (var entry in z.Entries)
                            {
                                if (!IsInsideFolder(outpath, System.IO.Path.Combine(outpath, entry.FileName)))
                                    throw new InvalidDataException(string.Format("Недопустимое имя файла в архиве обновления: {0}", entry.FileName));
                            }
                            var executive = z.Entries.FirstOrDefault(x => string.Equals(System.IO.Path.GetExtension(x.FileName), ".EXE", StringComparison.InvariantCultureIgnoreCase));
                            if (executive != null)
                                exe = System.IO.Path.Combine(outpath, executive.FileName);
                            z.ExtractAll(outpath, ExtractExistingFileAction.OverwriteSilently);
                        }
                        client.Close();
                        // State and paths change only after extraction succeeds, so a failure
                        // leaves the state at Error, set by OnException.
                        _state = AutoUpdateManagerState.NewVersionDownloaded;
                        _stateObj.Directory = outpath;
                        _stateObj.ExePath = exe;
                        Application.Current.Dispatcher.Invoke(_delShowDownloadInfo, null);
                    }
                    catch (Exception ex)
                    {
                        OnException(ERROR_CHECK_UPDATE, ex);
                    }
                    client.Close();
                }
                else
                {
                    OnException(ERROR_CHECK_UPDATE, e.Error);
                    client.Abort();
                }
            }
            _isBusy = false;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            var root = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion InterService.Service async methods

        #region UI

        /// <summary>
        /// Builds a tooltip that announces the version and prompts a click to download. A
        /// description is appended after a label: on its own line when it contains line-break
        /// characters, otherwise on the same line. The button is then made visible.
        /// </summary>
        private void ShowNewUpdateInfo()
        {
            var info = this._stateObj.LatestVersion;
            var tt = new TextBlock();
            tt.Inlines.Add(new Run(string.Format("Доступно обновление АРМа: {0}", info.Version)));
            tt.Inlines.Add(new LineBreak());
            tt.Inlines.Add(new Run("Нажмите на кнопку, чтобы скачать обновление") { FontStyle = FontStyles.Italic });

            if(!String.IsNullOrEmpty(info.Description))
            {
                var s = info.Description;

                tt.Inlines.Add(new LineBreak());
                tt.Inlines.Add(new LineBreak());
                if (s.IndexOfAny(Environment.NewLine.ToCharArray()) >= 0)
                {
                    tt.Inlines.Add(new Run("Описание:"));
                    tt.Inlines.Add(new LineBreak());
                    tt.Inlines.Add(new Run(s));
                }
                else tt.Inlines.Add(new Run(string.Format("Описание: {0}", s)));
            }

            var toolTip = new ToolTip();
            toolTip.Content = tt;

            this._buttonTextBlock.Text = "Доступна новая версия АРМа";
            this._button.ToolTip = toolTip;
            this._button.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Without a busy indicator, the user decides via the button, whose tooltip depends on
        /// whether an executable was found. With one, the indicator is stopped and installation
        /// proceeds at once, as if the button had been clicked.
        /// </summary>
        private void ShowDownloadInfo()
        {
            var tt = new TextBlock();
            if(this._busy == null)
            {
                if (_stateObj.ExePath == null)
                    tt.Inlines.Add(new Run(string.Format("Нажмите на кнопку, чтобы перейти к папке с обновлением")) { FontStyle = FontStyles.Italic });
                else
                    tt.Inlines.Add(new Run(string.Format("Нажмите на кнопку, чтобы установить обновление")) { FontStyle = FontStyles.Italic });

                var toolTip = new ToolTip();
                toolTip.Content = tt;

                this._button.ToolTip = toolTip;
                this._buttonTextBlock.Text = "Обновление готово к установке";
                this._button.Visibility = Visibility.Visible;
            }
            else
            {
                this._busy.IsBusy = false;
                Button_Click(null, null);
            }
        }

        #endregion UI

        #region Bindings

        /// <summary>
        /// Must run before Refresh or any check, because the handlers use the button without null
        /// checks. The text block is the first TextBlock inside the button content; when none is
        /// found, a detached one is used so text updates still succeed. The tooltip show duration
        /// is set to Int32.MaxValue milliseconds.
        /// </summary>
        public void Bind(Button button, BusyIndicator busy)
        {
            _button = button;
            _busy = busy;
            _buttonTextBlock = VisualTreeHelperEx.GetChildOfType<TextBlock>(_button.Content as DependencyObject) ?? new TextBlock();

            System.Windows.Controls.ToolTipService.SetShowDuration(_button, Int32.MaxValue);
            _button.Click += new RoutedEventHandler(Button_Click);
        }
        /// <summary>
        /// Rereads the network settings that GetClient uses. When update checks are enabled it
        /// starts a non-forced check; otherwise it hides the button.
        /// </summary>
        public void Refresh()
        {
            _settings = Core.Instance.GetUISettings().NetworkSettings;

            if(_settings != null && _settings.IsCheckUpdates)
                CheckNewVersion(false);
            else 
                _button.Visibility = Visibility.Collapsed;
        }

        #endregion Bindings

        #endregion Methods




        #region Singleton instance

        private static AutoUpdateManager _instance;
        public static AutoUpdateManager Instance
        {
            get
            {
                // Created lazily on first access.
                return _instance ?? (_instance = new AutoUpdateManager());
            }
        }
        #endregion Singleton instance
    } // end of AutoUpdateManager
}
