using System;

namespace PlayerIOClient
{
    public class PlayerIOError : Exception
    {
        /// <summary>
        /// The exception text is the code followed by "; " and then the server message.
        /// </summary>
        public PlayerIOError(ErrorCode errorCode, string message)
            : base(errorCode + "; " + message)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Gets the message included in the error response from the server
        /// </summary>
        public ErrorCode ErrorCode { get; private set; }
    }

    public class PlayerIORegistrationError : PlayerIOError
    {
        private String emailError;
        private String captchaError;

        /// <summary>
        /// Only UsernameError and PasswordError can be read by callers. The email and captcha
        /// errors are kept in private fields.
        /// </summary>
        public PlayerIORegistrationError(ErrorCode errorCode, string message, string usernameError, string passwordError, string emailError, string captchaError)
            : base(errorCode, message)
        {
            UsernameError = usernameError;
            PasswordError = passwordError;
            EmailError = emailError;
            CaptchaError = captchaError;
        }

        /// <summary>
        /// Optional error message if the username was invalid
        /// </summary>
        public String UsernameError { get; private set; }
        /// <summary>
        /// Optional error message if the password was invalid
        /// </summary>
        public String PasswordError { get; private set; }
		/// <summary>
		/// Optional error message if the email was invalid
		/// </summary>
		private String EmailError { set { emailError = value; } }
		/// <summary>
		/// Optional error message if the captcha was incorrect
		/// </summary>
		private String CaptchaError { set { captchaError = value; } }
    }
}
