using System;
using System.ComponentModel;
using ServiceCore.WCF;

namespace MedStaff.ARM
{
	/// <summary>
	/// Proxy and update settings for the client. Every setter reports a change to bound views under
	/// the property's own name.
	/// </summary>
	public class NetworkSettings : IProxyInfo, INotifyPropertyChanged, ICloneable
	{
		#region Properties

		private string p_Certificate;
		public string Certificate
		{
			get { return p_Certificate; }
			set
			{
				// Raises PropertyChanged only when the value differs. Strings compare by content,
				// so assigning an equal string raises nothing.
				if (p_Certificate != value)
				{
					p_Certificate = value;
					OnPropertyChanged("Certificate");
				}
			}
		}

		/// <summary>
		/// Создать 
		/// </summary>
		public static NetworkSettings Default
		{
			get
			{
				// Each access builds a new instance, so changing the returned settings never
				// affects later calls. Only IsCheckUpdates is set; UseProxy stays false, ProxyPort
				// 0 and the strings null.
				NetworkSettings settings = new NetworkSettings();
				settings.IsCheckUpdates = true;
				return settings;
			}
		}

		/// <summary>
		/// Служебное поле для свойства IsCheckUpdates
		/// </summary>
		private bool p_IsCheckUpdates;
		/// <summary>
		/// Возвращает или задает значение, показывающее, проверять ли наличие обновлений при запуске клиента
		/// </summary>
		public bool IsCheckUpdates
		{
			get { return p_IsCheckUpdates; }
			set
			{
				if (p_IsCheckUpdates != value)
				{
					p_IsCheckUpdates = value;
					OnPropertyChanged("IsCheckUpdates");
				}
			}
		}

		/// <summary>
		/// Служебное поле для свойства ProxyHost
		/// </summary>
		private string p_ProxyHost;
		/// <summary>
		/// Возвращает или задает адрес прокси-сервера
		/// </summary>
		public string ProxyHost
		{
			get { return p_ProxyHost; }
			set
			{
				if (p_ProxyHost != value)
				{
					p_ProxyHost = value;
					OnPropertyChanged("ProxyHost");
				}
			}
		}

		/// <summary>
		/// Служебное поле для свойства ProxyPassword
		/// </summary>
		private string p_ProxyPassword;
		/// <summary>
		/// Возвращает или задает пароль для доступа к прокси-серверу
		/// </summary>
		public string ProxyPassword
		{
			get { return p_ProxyPassword; }
			set
			{
				if (p_ProxyPassword != value)
				{
					p_ProxyPassword = value;
					OnPropertyChanged("ProxyPassword");
				}
			}
		}

		/// <summary>
		/// Служебное поле для свойства ProxyPort
		/// </summary>
		private int p_ProxyPort;
		/// <summary>
		/// Возвращает или задает порт прокси-сервера
		/// </summary>
		public int ProxyPort
		{
			get { return p_ProxyPort; }
			set
			{
				if (p_ProxyPort != value)
				{
					p_ProxyPort = value;
					OnPropertyChanged("ProxyPort");
				}
			}
		}

		/// <summary>
		/// Служебное поле для свойства ProxyUserName
		/// </summary>
		private string p_ProxyUserName;
		/// <summary>
		/// Возвращает или задает имя пользователя для доступа к прокси-серверу
		/// </summary>
		public string ProxyUserName
		{
			get { return p_ProxyUserName; }
			set
			{
				if (p_ProxyUserName != value)
				{
					p_ProxyUserName = value;
					OnPropertyChanged("ProxyUserName");
				}
			}
		}

		/// <summary>
		/// Служебное поле для свойства UseProxy
		/// </summary>
		private bool p_UseProxy;
		/// <summary>
		/// Возвращает или задает значение, показывающее, используются ли сетевые параметры прокси-сервера
		/// </summary>
		public bool UseProxy
		{
			get { return p_UseProxy; }
			set
			{
				if (p_UseProxy != value)
				{
					p_UseProxy = value;
					OnPropertyChanged("UseProxy");
				}
			}
		}

		/// <summary>
		/// Служебное поле для свойства UseProxyAuthentication
		/// </summary>
		private bool p_UseProxyAuthentication;
		/// <summary>
		/// Возвращает или задает значение, показывающее, является ли используемый прокси-сервер авторизированным и требует ли ввода имени пользователся и пароля
		/// </summary>
		public bool UseProxyAuthentication
		{
			get { return p_UseProxyAuthentication; }
			set
			{
				if (p_UseProxyAuthentication != value)
				{
					p_UseProxyAuthentication = value;
					OnPropertyChanged("UseProxyAuthentication");
				}
			}
		}

		#endregion

		#region Members

		/// <summary>
		/// Возникает при изменении значения свойства объекта
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Возбуждает событие PropertyChanged
		/// </summary>
		/// <param name="propertyName">Имя свойства</param>
		public void OnPropertyChanged(string propertyName)
		{
			// With no subscribers, raising the event does nothing.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Создает копию объекта
		/// </summary>
		/// <returns>Копия объекта</returns>
		public NetworkSettings Clone()
		{
			// Copies go through the setters, but the new object has no PropertyChanged subscribers
			// yet, so no events are raised and handlers on this object are not carried over.
			NetworkSettings settings = new NetworkSettings();
			settings.UseProxy = this.UseProxy;
			settings.ProxyHost = this.ProxyHost;
			settings.ProxyPort = this.ProxyPort;
			settings.UseProxyAuthentication = this.UseProxyAuthentication;
			settings.ProxyUserName = this.ProxyUserName;
			settings.ProxyPassword = this.ProxyPassword;
			settings.IsCheckUpdates = this.IsCheckUpdates;
			settings.Certificate = this.Certificate;
			return settings;
		}

		/// <summary>
		/// Explicit implementation lets ICloneable callers get an object while direct callers get a
		/// typed NetworkSettings from the same copy.
		/// </summary>
		object ICloneable.Clone()
		{
			return this.Clone();
		}

		#endregion
	}
}
