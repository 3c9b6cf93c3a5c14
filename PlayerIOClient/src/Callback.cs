/*
 * Delegates for completion callbacks, either with no value or with one typed result value.
 */
namespace PlayerIOClient
{
	public delegate void Callback();
    public delegate void Callback<T>(T value);
}
