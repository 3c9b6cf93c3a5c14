/*
 * Base classes for single-use database requests. A subclass sets Channel and the request fields,
 * then calls CallAsync once; it builds the Args message from those fields, sends it under a fixed
 * method id and, on success, turns the raw output into T through the subclass's Convert before
 * invoking the stored callback. Errors go straight to the caller's onError.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;
using ErrorCode = PlayerIOClient.ErrorCode;

namespace PlayerIOClient.Internal
{
	abstract partial class ServiceChannel
	{
		/// <summary>
		/// Sends method 85; ObjectIds is placed into the request when CallAsync runs, and Channel
		/// must be set before then.
		/// </summary>
		public abstract class LoadObjectsCaller<T>
		{
			public ServiceChannel Channel;
			/// <summary>
			/// Set on the first CallAsync and not cleared in this class, so an instance serves one
			/// request and a second call throws.
			/// </summary>
			bool inUse = false;
			Callback<T> onSuccess;
			public List<ObjectId> ObjectIds;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(!inUse)
				{
					this.inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<LoadObjectsArgs,LoadObjectsOutput,PlayerIOError>(85, new LoadObjectsArgs(){ObjectIds=ObjectIds},success,onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Convert runs even when onSuccess is null, so its work happens either way.
			/// </summary>
			void success(LoadObjectsOutput output)
			{
				T _output = this.Convert(output);
				if(onSuccess != null)
					onSuccess(_output);
			}
			public abstract T Convert(LoadObjectsOutput output);
		}
		/// <summary>
		/// Sends method 97 with the range fields as they stand when CallAsync runs.
		/// </summary>
		public abstract class LoadIndexRangeCaller<T>
		{
			public ServiceChannel Channel;
			bool inUse = false;
			Callback<T> onSuccess;
			public string Table;
			public string Index;
			public List<Value> StartIndexValue;
			public List<Value> StopIndexValue;
			public int Limit;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(!inUse)
				{
					this.inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<LoadIndexRangeArgs,LoadIndexRangeOutput,PlayerIOError>(97, new LoadIndexRangeArgs(){Table=Table,Index=Index,StartIndexValue=StartIndexValue,StopIndexValue=StopIndexValue,Limit=Limit},success,onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			void success(LoadIndexRangeOutput output)
			{
				T _output = this.Convert(output);
				if(onSuccess != null)
					onSuccess(_output);
			}
			public abstract T Convert(LoadIndexRangeOutput output);
		}
		/// <summary>
		/// Sends method 103 with an empty argument message.
		/// </summary>
		public abstract class LoadMyPlayerObjectCaller<T>
		{
			public ServiceChannel Channel;
			bool inUse = false;
			Callback<T> onSuccess;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(!inUse)
				{
					this.inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<LoadMyPlayerObjectArgs,LoadMyPlayerObjectOutput,PlayerIOError>(103, new LoadMyPlayerObjectArgs(){},success,onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			void success(LoadMyPlayerObjectOutput output)
			{
				T _output = this.Convert(output);
				if(onSuccess != null)
					onSuccess(_output);
			}
			public abstract T Convert(LoadMyPlayerObjectOutput output);
		}
	}
}
