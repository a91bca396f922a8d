/*
 * Connects to a remote license service over a TCP channel and picks the first usable license for a
 * product family. The License constructor builds the channel once from a host and port. LoadInfo
 * then asks the service for the family's product codes and queries each in turn. The first
 * qualifying license's product code, serial number and two property strings are wrapped in a
 * LicenseInfo, which keeps the properties as named subsets for lookup.
 */
using System;
using System.Collections.Generic;
using UBS.Phoenix.Services;
using UBS.Phoenix.License;
using UBS.Phoenix.Infrastructure.Common.Utils;
using UBS.Common.RemotingLayer;

namespace SisPremiseAppHRMS.Core
{
    internal class License
    {
        ILicenseService _service;
        String _serviceHost;
        Int32 _servicePort;

        static ILicenseService CreateLicenseService(String host, Int32 port)
        {
            String serviceUrl = String.Format("tcp://{0}:{1}/SageUBS_Server", host, port.ToString());
            return ChannelFactory.CreateChannel<ILicenseService>(serviceUrl);
        }

        /// <summary>
        /// Null here, and 0 from Port, when no service channel was obtained.
        /// </summary>
        public String Host
        {
            get
            {
                if (_service == null)
                {
                    return null;
                }
                return _serviceHost;
            }
        }

        public Int32 Port
        {
            get
            {
                if (_service == null)
                {
                    return 0;
                }
                return _servicePort;
            }
        }

        public License(String host, Int32 port)
        {
            _serviceHost = host;
            _servicePort = port;
            _service = CreateLicenseService(_serviceHost, _servicePort);
        }

        /// <summary>
        /// Stops at the first product code whose reply exists, carries a license, has BoolValue set
        /// and is not a demo; later codes are not queried, and null means none qualified.
        /// </summary>
        public LicenseInfo LoadInfo(UBS.Phoenix.License.ProductSku.Family productFamily)
        {
            List<String> productCodeList = _service.GetProductCodeList(productFamily);
            foreach (String productCode in productCodeList)
            {
                LicenseServiceMessage msg = _service.GetLicenseItem(productCode, String.Empty);
                if (msg != null && msg.License != null && msg.BoolValue && !msg.License.IsDemoLicense())
                {
                    return new LicenseInfo(
                        msg.License.ProductCode,
                        msg.License.SNO,
                        msg.License.ExtraProperties,
                        msg.License.GeneralProperties);
                }
            }
            return null;
        }
    }

    public class LicenseInfo
    {
        private String _productCode;
        public String ProductCode
        {
            get { return _productCode; }
        }

        private String _productSno;
        public String ProductSno
        {
            get { return _productSno; }
        }

        /// <summary>
        /// The Extra and General strings become separate subsets, and Properties passes a name
        /// straight to this set's indexer.
        /// </summary>
        private PropertySetVer1 _properties = new PropertySetVer1();
        public String Properties(String propertyName)
        {
            return _properties[propertyName];
        }

        public LicenseInfo(String productCode, String productSno, String extraProp, String generalProp)
        {
            _productCode = productCode;
            _productSno = productSno;
            _properties.AddSubSet("Extra", extraProp);
            _properties.AddSubSet("General", generalProp);
        }
    }
}
