/*
 * Process exit codes: zero for success, one for user exit, negatives for failures.
 */
namespace AccessDataConverter
{
	public static class ExitCodes
	{
		public const int Success = 0;
		public const int UserExit = 1;
		public const int FileNotFound = -100;
		public const int ExceptionError = -9000;
		public const int MissingSystemFile = -9001;
	}
}
