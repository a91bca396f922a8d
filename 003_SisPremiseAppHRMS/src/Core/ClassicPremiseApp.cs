/*
 * Adapts an automation object, whose ProgID a subclass supplies through VfpComType, to the
 * PremiseApp lifecycle. The constructor only resolves the type, and InternalInit creates a single
 * instance and then asks the subclass, through OnSisAppInit, for the product code, serial number
 * and version. Subclasses call CallVfpMethod to invoke members by name, and VfpObjectMapper maps
 * the results to typed objects. Calls made before init or after close throw error -1001.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UBS.SIS.Premise;
using System.Runtime.InteropServices;

namespace SisPremiseAppHRMS.Core
{
    public abstract class ClassicPremiseApp : PremiseApp
    {
        private string _productCode = "";
        private string _productSno = "";
        private Version _version = new Version(1, 0, 0, 0);

        private Type _vfpType;
        private Object _vfp;

        public ClassicPremiseApp()
        {
            try
            {
                // GetTypeFromProgID returns null for an unregistered ProgID, so that failure only
                // shows later, when InternalInit wraps the activation error as -1000.
                _vfpType = Type.GetTypeFromProgID(VfpComType);
            }
            catch (NotImplementedException)
            {
                // Mono has no COM: the ProgID names a managed class in the assembly before its dot.
                _vfpType = Type.GetType(VfpComType + ", " + VfpComType.Split('.')[0]);
            }
        }

        protected abstract string VfpComType { get;}

        #region 基本成员实现
        /// <summary>
        /// 第三方产品编码
        /// </summary>
        public string ProductCode
        {
            get
            {
                return this._productCode;
            }
        }

        /// <summary>
        /// 产品序列号
        /// </summary>
        public override string ProductSno
        {
            get
            {
                return this._productSno;
            }
        }

        /// <summary>
        /// 版本信息，格式:$$.$$.$$.$$
        /// </summary>
        public override Version Version
        {
            get
            {
                return this._version;
            }
        }
        #endregion

        #region 方法实现

        protected override void InternalInit(PremiseAppInitConfig config)
        {
            // The guard means a repeated Init neither creates a second instance nor reads the
            // license again.
            if (_vfp == null)
            {
                try
                {
                    _vfp = Activator.CreateInstance(_vfpType);
                }
                catch (Exception ex)
                {
                    throw new MethodErrorException(-1000, ex.Message);
                }
                // This runs only after _vfp is set, so the subclass can already use CallVfpMethod
                // while it builds the result.
                SisAppInitResult rs = OnSisAppInit();
                _productCode = rs.LicenseInfo.ProductCode;
                _productSno = rs.LicenseInfo.ProductSno;
                _version = rs.Version;
            }
        }

        public abstract SisAppInitResult OnSisAppInit();

        protected override void InternalClose()
        {
            if (_vfp != null)
            {
                // Clearing the field after release makes Close repeatable and makes later calls
                // fail with -1001.
                // A managed automation object (Mono has no COM) is not released through COM.
                if (Marshal.IsComObject(_vfp))
                    Marshal.ReleaseComObject(_vfp);
                _vfp = null;
            }
        }
        private class RetrieveTableFieldNamesResult
        {
            public List<String> FieldNameArr { set; get; }
        }

        /// <summary>
        /// The call is late-bound: the method is looked up by name on the live object, and args are
        /// passed in order.
        /// </summary>
        protected ReturnType CallVfpMethod<ReturnType>(string methodName, params object[] args)
        {
            if (_vfp == null)
            {
                throw new MethodErrorException(-1001, "Application COM object not initialized or COM object has been destroyed");
            }
            // RetrieveTableFieldNames is passed to the mapper so it can ask the same object for a
            // table's column names while it maps the result.
            return VfpObjectMapper.MapVfpObject<ReturnType>(_vfpType.InvokeMember(methodName, System.Reflection.BindingFlags.InvokeMethod, null, _vfp, args), new GetTableFieldNamesCallback(RetrieveTableFieldNames));
        }

        private string[] RetrieveTableFieldNames(string tableName)
        {
            if (_vfp == null)
            {
                throw new MethodErrorException(-1001, "Application COM object not initialized or COM object has been destroyed");
            }
            // This call passes the mapper no callback, so mapping the field-name list cannot
            // recurse back into this method.
            RetrieveTableFieldNamesResult retrieveTableFieldNamesResult = VfpObjectMapper.MapVfpObject<RetrieveTableFieldNamesResult>(_vfpType.InvokeMember("RetrieveTableFieldNames", System.Reflection.BindingFlags.InvokeMethod, null, _vfp, new object[] { tableName }));
            // If the object supplies no FieldNameArr, callers get an empty array instead of null.
            if (retrieveTableFieldNamesResult.FieldNameArr != null)
            {
                return retrieveTableFieldNamesResult.FieldNameArr.ToArray();
            }
            else
            {
                return new String[0];
            }
        }
        #endregion
    }

    /// <summary>
    /// Filled in by the subclass in OnSisAppInit and copied into the product fields during
    /// InternalInit.
    /// </summary>
    public class SisAppInitResult
    {
        public LicenseInfo LicenseInfo { get; set; }
        public Version Version { get; set; }
    }
}
