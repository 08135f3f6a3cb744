namespace MedStaff.ARM
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Cryptography.X509Certificates;

	/// <summary>
	/// Предоставляет необходимые методы для работы с сертификатами
	/// </summary>
	public static class CertificateHelper
	{
		/// <summary>
		/// Старая строка DN для определения сертификатов Минздрава
		/// </summary>
		public const string OLD_DISTINGUISHED_NAME = @"CN=УЦ Минздравсоцразвития России, OU=Удостоверяющий центр, O=Министерство здравоохранения и социального развития РФ, L=Москва, C=RU, E=di_ib@rosminzdrav.ru";

		/// <summary>
		/// Новая строка DN для определения сертификатов Минздрава
		/// </summary>
		public const string NEW_DISTINGUISHED_NAME = @"CN=УЦ Минздрава России, O=Минздрав России, OU=Департамент информационных технологий и связи, L=Москва, S=77 г.Москва, C=RU, E=ca@rosminzdrav.ru, STREET=Рахмановский переулок д.3/25, ИНН=007707778246, ОГРН=1127746460896";

		/// <summary>
		/// Ищет сертификат в хранилищах "текущий пользователь" и "локальный компьютер" по серийному номеру
		/// </summary>
		/// <param name="serialNumber">серийный номер сертификата</param>
		/// <returns>найденный сертификат или null</returns>
		private static X509Certificate2 FindCertificate(string serialNumber)
		{
			// The current-user store is searched first, so when both stores hold the same serial
			// number the user's copy is returned.
			StoreLocation location = StoreLocation.CurrentUser;
			X509Store store = new X509Store(StoreName.My, location);
			store.Open(OpenFlags.ReadOnly);

			X509Certificate2 cert = null;

			foreach (X509Certificate2 curItem in store.Certificates)
			{
				// Case-insensitive match, so a serial typed in lower-case hex still finds the
				// certificate.
				if (String.Equals(curItem.SerialNumber, serialNumber, StringComparison.InvariantCultureIgnoreCase))
				{
					cert = curItem;
					break;
				}
			}
			store.Close();

			// The local-machine store is opened only when the user store had no match.
			if (cert == null)
			{
				location = StoreLocation.LocalMachine;
				store = new X509Store(StoreName.My, location);
				store.Open(OpenFlags.ReadOnly);

				foreach (X509Certificate2 curItem in store.Certificates)
				{
					if (String.Equals(curItem.SerialNumber, serialNumber, StringComparison.InvariantCultureIgnoreCase))
					{
						cert = curItem;
						break;
					}
				}
				store.Close();

			}

			return cert;
		}

		/// <summary>
		/// Получает имя сертификата (свойство CN) по серийному номеру
		/// </summary>
		/// <param name="serialNumber">серийный номер сертификата</param>
		/// <returns>имя сертификата или null</returns>
		public static string GetCertificateName(string serialNumber)
		{
			var cert = FindCertificate(serialNumber);
			if (cert == null)
			{
				return null;
			}

			try
			{
				// SimpleName falls back to the full Subject when it is null or reading it throws,
				// so a found certificate always yields some name.
				return cert.GetNameInfo(X509NameType.SimpleName, false) ?? cert.Subject;
			}
			catch
			{
				return cert.Subject;
			}
		}

		/// <summary>
		/// Ищет сертификат в хранилищах "текущий пользователь" и "локальный компьютер" по серийному номеру
		/// </summary>
		/// <param name="serialNumber">серийный номер сертификата</param>
		/// <returns>найденный сертификат или null</returns>
		public static X509Certificate2 GetCertificate(string serialNumber)
		{
			return FindCertificate(serialNumber);
		}


		/// <summary>
		/// Отображает стандартный диалог выбора сертификата из хранилища.
		/// Из списка всех доступных сертификатов выбираются только сертификаты Минздрава
		/// </summary>
		/// <returns>выбранный сертификат или null</returns>
		public static X509Certificate2 SelectCertificate()
		{
			X509Store storeUser = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			storeUser.Open(OpenFlags.ReadOnly);

			X509Store storeMachine = new X509Store(StoreName.My, StoreLocation.LocalMachine);
			storeMachine.Open(OpenFlags.ReadOnly);

			X509Certificate2Collection collectionFiltered = new X509Certificate2Collection();
			// Serial numbers already accepted; a certificate present in both stores is listed
			// once, with the user-store copy kept because that store is walked first.
			HashSet<string> serialNumbers = new HashSet<string>();

			var allStores = new[]{ storeUser.Certificates, storeMachine.Certificates };
			foreach (var collection in allStores)
			{
				foreach (X509Certificate2 curItem in collection)
				{
					try
					{
						string serialNumber = curItem.SerialNumber;
						if (serialNumbers.Contains(serialNumber))
						{
							continue;
						}

						string name = curItem.IssuerName.Name;
						// Exact ordinal comparison with the issuer DN, so any difference in
						// attribute order or spelling excludes the certificate.
						if (name == OLD_DISTINGUISHED_NAME || name == NEW_DISTINGUISHED_NAME)
						{
							collectionFiltered.Add(curItem);
							serialNumbers.Add(serialNumber);
						}
					}
					catch
					{ // недействительный сертификат
					}
				}
			}

			// The stores stay open until the dialog returns because the listed certificates come
			// from them.
			var selectedCollection = X509Certificate2UI.SelectFromCollection(collectionFiltered, "Хранилище сертификатов", "Выберите сертификат", X509SelectionFlag.SingleSelection);

			storeUser.Close();
			storeMachine.Close();

			// An empty selection means the dialog was cancelled.
			return selectedCollection.Count == 0 ? null : selectedCollection[0];
		}
	}
}
