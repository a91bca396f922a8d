// STAND-IN for the SIS Premise host's plug-in API (the host program itself is not rebuilt).
// It holds the members the plug-in overrides and uses; Init and Close hand on to the plug-in.
using System;
using System.Collections.Generic;

namespace UBS.SIS.Premise
{
    public abstract class PremiseApp
    {
        public class APIResponse
        {
            public int Result { get; set; }
            public string Message { get; set; }
        }

        public abstract string DisplayName { get; }
        public abstract bool RequireAuthentication { get; }
        public abstract string ProductSno { get; }
        public abstract Version Version { get; }
        public abstract object Authenticate(string username, string password);
        public abstract object Authenticate(string username, string password, string companyid, string callerMethod);
        public abstract bool VerifyAccessControl(SisControlAccessType accessType, object accessToken);
        public abstract APIResponse OnInternetConnected();
        public abstract APIResponse OnInternetDisconnected();
        public abstract List<SisUserInfo> GetSisUserList();
        protected abstract void InternalInit(PremiseAppInitConfig config);
        protected abstract void InternalClose();

        public void Init(PremiseAppInitConfig config)
        {
            InternalInit(config);
        }

        public void Close()
        {
            InternalClose();
        }
    }

    public class PremiseAppInitConfig
    {
    }

    public class SisUserInfo
    {
    }

    public enum SisControlAccessType
    {
        Method,
        Data,
    }

    public class MethodErrorException : Exception
    {
        public int Code { get; private set; }

        public MethodErrorException(int code, string message) : base(message)
        {
            Code = code;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class SisPremiseCallableAttribute : Attribute
    {
    }

    public static class Log
    {
        public static void LogDebug(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }
    }
}
