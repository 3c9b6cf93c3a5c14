using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>
	/// Represents a message that can be sent to other clients
	/// </summary>
	[Serializable()]
	public abstract class Message
	{
		/// <summary>
		/// The bytes NetworkClient serialized this message into on its first send.
		/// </summary>
		internal MessageImpl.BufferSegment SerializedCache_Binary;

		/// <summary>
		/// Creates a new Message type with optional parameters
		/// </summary>
		/// <param name="type">The type of the message</param>
		/// <param name="parameters">A list of optional parameters</param>
		/// <returns>A new Message instance</returns>
		public static Message Create(String type, params Object[] parameters)
		{
			// Every Message built by this factory is an MessageImpl made from the type and
			// parameters.
			return new MessageImpl(type, parameters);
		}

		/// <summary>
		/// Gets the type of the message
		/// </summary>
		public abstract string Type { get; }

		/// <summary>
		/// Gets the number of parameters in this message
		/// </summary>
		public abstract uint Count { get; }

		/// <summary>
		/// Gets a List of parameters making up the message
		/// </summary>
		public abstract object this[uint index] { get; }

        /// <summary>
        /// Indexes are uint, so a negative index cannot be passed.
        /// </summary>
        public abstract string GetString(uint index);

        public abstract bool GetBoolean(uint index);

        public abstract float GetFloat(uint index);

        public abstract int GetInt(uint index);

        /// <summary>
		/// Adds a List of new parameters to the message
		/// </summary>
		/// <param name="parameters">A List of optional parameters to add to the message</param>
        public abstract void Add(params Object[] parameters);

        /// <summary>
        /// Typed overloads let the compiler choose the exact value type. Add(params Object[]) takes
        /// values whose type is only known at runtime.
        /// </summary>
        public abstract void Add(string value);
        public abstract void Add(int value);
        public abstract void Add(uint value);
        public abstract void Add(long value);
        public abstract void Add(ulong value);
        public abstract void Add(byte[] value);
        public abstract void Add(float value);
        public abstract void Add(double value);
        public abstract void Add(bool value);
    }
}
