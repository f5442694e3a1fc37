/*
 * Serializes any object to a compact XML string, sends user details to a SOAP service through the
 * configured proxy, and checks whether a remote image URL answers with HTTP 200. The methods catch
 * exceptions and report failure through their return value or error text.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using ScanEngine.Utils;
using QuareRel.Engine.Settings;
using TalreLinUI.DraroNex;
using IlSXhOvnfwqQDbw2sRav;
namespace TalreLinUI.Classes
{
	public class cServiceManager
	{
		/// <summary>
		/// Returns null instead of throwing on failure, including a null item, because
		/// item.GetType() runs inside the try.
		/// </summary>
		public static string SerializeObjectToXML(object item)
		{
			string result;
			try
			{
				XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
				xmlWriterSettings.OmitXmlDeclaration = true;
				xmlWriterSettings.Indent = false;
				XmlSerializer xmlSerializer = new XmlSerializer(item.GetType());
				StringWriter stringWriter = new StringWriter();
				using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xmlWriterSettings))
				{
					XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
					// An empty prefix mapped to an empty namespace stops the serializer from
					// adding xsi and xsd declarations to the root element.
					xmlSerializerNamespaces.Add("", "");
					xmlSerializer.Serialize(xmlWriter, item, xmlSerializerNamespaces);
					result = stringWriter.ToString();
				}
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}

		public bool SendFeedback(cUserDetails oDetails, out string sErrors)
		{
			bool result = false;
			sErrors = string.Empty;
			try
			{
				// Sets the process-wide default proxy, so later WebRequests use it too.
				WebRequest.DefaultWebProxy = cGlobalSettings.oScanSettings.FetchProxySettings();
				Service1SoapClient service1SoapClient = new Service1SoapClient();
				result = service1SoapClient.GetUserDetails(oDetails, out sErrors);
			}
			catch (Exception ex)
			{
				sErrors = ex.Message;
			}
			return result;
		}

		public bool DoesImageExistRemotely(string uriToImage)
		{
			// Create runs outside the try, so a null or malformed URI throws to the caller instead
			// of returning false.
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uriToImage);
			httpWebRequest.Method = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1190485803 ^ -1189294441);
			bool result;
			try
			{
				using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
				{
					// Any other success status, such as 204, gives false; error statuses throw a
					// WebException, which is caught below.
					result = (httpWebResponse.StatusCode == HttpStatusCode.OK);
				}
			}
			catch (WebException)
			{
				result = false;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public cServiceManager()
		{
			NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY();
			this._utils = new CUtils();
		}

		private CUtils _utils;
	}
}
