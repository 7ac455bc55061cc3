/*
 * Provides the string keys for the parameter dictionaries passed to forms; each key equals its
 * property name, for example Message returns "Message".
 */
namespace jalvoTra
{
	public static class FormParameterNames
	{
		public static string Mobile => nameof(Mobile);
		public static string Data => nameof(Data);
		public static string Cancel => nameof(Cancel);
		public static string IpAddresses => nameof(IpAddresses);
        public static string Message => nameof(Message);
        public static string Repository => nameof(Repository);
        public static string Product => nameof(Product);
        public static string Products => nameof(Products);
    }

}
