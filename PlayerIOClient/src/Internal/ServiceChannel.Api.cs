/*
 * Defines the request, reply and error messages exchanged with the service, each with hand-written
 * protobuf-style encoding, plus typed wrappers that send some of them through the abstract Call. A
 * wrapper such as CreateJoinRoom fills an Args message, picks a numeric method id and passes its
 * callbacks to the async Call overload; the concrete channel serializes the Args, sends it, and
 * later decodes the matching Output or, on failure, builds an exception through GetError. Each
 * message follows one contract: Serialize writes only non-default fields, Deserialize reads tagged
 * fields in any order and skips unknown tags, and CalculateSize returns the encoded length, cached
 * per size-cache token. Value, ArrayProperty and ObjectProperty nest inside each other, so all
 * three methods recurse through such trees with the same token.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal abstract partial class ServiceChannel
	{
		/// <summary>
		/// Backing field of EndpointUrl; it stays null until a subclass or caller assigns the
		/// property.
		/// </summary>
		string endpointUrl;

		/// <summary>
		/// Synchronous form that returns the decoded O. A and O must be Message types with
		/// parameterless constructors so they can be created and filled; E is the exception type
		/// GetError is asked to build when the call fails.
		/// </summary>
		public abstract O Call<A, O, E>(int methodId, A args) where A : Message, new() where O : Message, new() where E : Exception;
		/// <summary>
		/// Asynchronous form: success receives the decoded O and error receives an E. Either
		/// callback may be null.
		/// </summary>
		public abstract void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error) where A : Message, new() where O : Message, new() where E : Exception;
		/// <summary>
		/// Write-only, so callers can replace the session token but never read it back through this
		/// type.
		/// </summary>
		public abstract string PlayerToken { set; }

		/// <summary>
		/// Protected, so only derived channel types create instances; EndpointUrl is left null for
		/// them to set.
		/// </summary>
		protected ServiceChannel()
		{
		}

		/// <summary>
		/// Sends method 27. A non-null onSuccess is wrapped in a new lambda that forwards the
		/// CreateJoinRoomOutput unchanged, while a null onSuccess is passed on as null. onError is
		/// passed through as is and is typed PlayerIOError, so GetError decodes failures as
		/// ErrorOutput.
		/// </summary>
		public void CreateJoinRoom(string roomId,string roomType,bool visible,Dictionary<string,string> roomData,Dictionary<string,string> joinData,bool isDevRoom,Callback<CreateJoinRoomOutput> onSuccess,Callback<PlayerIOError> onError)
		{
			// The two dictionaries go through KeyValueConverter.Convert because the message holds
			// them as lists of KeyValueEntry, which is how repeated key/value pairs are carried on
			// the wire.
			Call<CreateJoinRoomArgs,CreateJoinRoomOutput,PlayerIOError>(27,new CreateJoinRoomArgs(){RoomId=roomId,RoomType=roomType,Visible=visible,RoomData=KeyValueConverter.Convert(roomData),JoinData=KeyValueConverter.Convert(joinData),IsDevRoom=isDevRoom},onSuccess==null?null:new Callback<CreateJoinRoomOutput>(returnValue=>{onSuccess(returnValue);}),onError);
		}

		/// <summary>
		/// Sends method 50 with the error details. The empty WriteErrorOutput reply and any failure
		/// are both dropped, so the caller never learns whether the report arrived.
		/// </summary>
		public void WriteError(string source,string error,string details,string stacktrace,Dictionary<string,string> extraData)
		{
			// The callback overload is used here, with no callbacks.
			Call<WriteErrorArgs,WriteErrorOutput,PlayerIOError>(50,new WriteErrorArgs(){Source=source,Error=error,Details=details,Stacktrace=stacktrace,ExtraData=KeyValueConverter.Convert(extraData)},null,null);
		}

		/// <summary>
		/// Sends method 400 to sign in with a username or email and a password.
		/// playerInsightSegments is stored on the message without conversion, while clientInfo is
		/// converted to KeyValueEntry items. A null onSuccess stays null; otherwise it is wrapped
		/// to forward the SimpleConnectOutput.
		/// </summary>
		public void SimpleConnect(string gameId,string usernameOrEmail,string password,List<string> playerInsightSegments,string clientAPI,Dictionary<string,string> clientInfo,Callback<SimpleConnectOutput> onSuccess,Callback<PlayerIOError> onError)
		{
			Call<SimpleConnectArgs,SimpleConnectOutput,PlayerIOError>(400,new SimpleConnectArgs(){GameId=gameId,UsernameOrEmail=usernameOrEmail,Password=password,PlayerInsightSegments=playerInsightSegments,ClientAPI=clientAPI,ClientInfo=KeyValueConverter.Convert(clientInfo)},onSuccess==null?null:new Callback<SimpleConnectOutput>(returnValue=>{onSuccess(returnValue);}),onError);
		}

		/// <summary>
		/// Sends method 403. Unlike the other wrappers its error callback is typed
		/// PlayerIORegistrationError, which makes GetError decode the failure body as a
		/// RegistrationError carrying separate messages for username, password, email and captcha.
		/// </summary>
		public void SimpleRegister(string gameId,string username,string password,string email,string captchaKey,string captchaValue,Dictionary<string,string> extraData,string partnerId,List<string> playerInsightSegments,string clientAPI,Dictionary<string,string> clientInfo,Callback<SimpleRegisterOutput> onSuccess,Callback<PlayerIORegistrationError> onError)
		{
			Call<SimpleRegisterArgs,SimpleRegisterOutput,PlayerIORegistrationError>(403,new SimpleRegisterArgs(){GameId=gameId,Username=username,Password=password,Email=email,CaptchaKey=captchaKey,CaptchaValue=captchaValue,ExtraData=KeyValueConverter.Convert(extraData),PartnerId=partnerId,PlayerInsightSegments=playerInsightSegments,ClientAPI=clientAPI,ClientInfo=KeyValueConverter.Convert(clientInfo)},onSuccess==null?null:new Callback<SimpleRegisterOutput>(returnValue=>{onSuccess(returnValue);}),onError);
		}

		/// <summary>
		/// Virtual, so a subclass may change how the address is stored or read; here it is a plain
		/// field accessor.
		/// </summary>
		internal virtual string EndpointUrl
		{
			get { return endpointUrl; }
			set { endpointUrl = value; }
		}

		/// <summary>
		/// Decodes a failure body from errorStream into the exception type the caller asked for.
		/// The test is on the exact type: PlayerIOError reads the stream as ErrorOutput, and
		/// PlayerIORegistrationError reads it as RegistrationError and copies its four field
		/// messages. Any other E reaches the final line, which builds a generic Exception naming
		/// the type and converts it with as. The stream must be positioned at the start of the
		/// error message.
		/// </summary>
		public static E GetError<E>(Stream errorStream) where E : Exception
		{
			if(typeof(E) == typeof(PlayerIOError))
			{
				ErrorOutput error = MessageSerializer.Deserialize<ErrorOutput>(errorStream);
				// The int code is cast straight to ErrorCode; when the server omits field 1,
				// ErrorOutput keeps its default and the code is 0.
				return new PlayerIOError((ErrorCode)error.ErrorCode, error.ErrorMessage) as E;
			}
			if(typeof(E) == typeof(PlayerIORegistrationError))
			{
				RegistrationError error = MessageSerializer.Deserialize<RegistrationError>(errorStream);
				// Any of the four field messages is null when the server did not send it, because
				// RegistrationError leaves absent strings untouched.
				return new PlayerIORegistrationError((ErrorCode)error.ErrorCode, error.ErrorMessage, error.UsernameError, error.PasswordError, error.EmailError, error.CaptchaError) as E;
			}
			return new Exception("Unexpected error type: " + typeof(E)) as E;
		}

		/// <summary>
		/// One string pair, used as the repeated element of the dictionary-shaped fields such as
		/// room data, join data, client info and extra data. Either side may be null, in which case
		/// that field is left out of the encoding and reads back as null.
		/// </summary>
		public class KeyValueEntry : Message
		{
			#region Properties
			string key;
			public string Key { get { return this.key; } set { this.key = value; } }
			string value;
			public string Value { get { return this.value; } set { this.value = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Writes Key as field 1 and Value as field 2, both length-delimited. In protobuf wire
			/// format, Key "ab" becomes the tag byte 0x0A ((1 &lt;&lt; 3) | 2), the length byte 2
			/// and the two characters. An empty string is still written, because only null is
			/// skipped.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Key != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if(Value != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Value);
				}
			}

			/// <summary>
			/// Reads headers until ReadHeader returns false. Fields may arrive in any order and a
			/// repeated tag overwrites the earlier value. A known tag with the wrong wire type
			/// throws WireTypeMismatchException, while unknown tags are skipped so the message can
			/// still be read when extra fields are present.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Key = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Key");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Value = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Value");
							break;
						}
						default:
							// Skip consumes the unknown field's payload according to its wire
							// type, so the next header is read from the right position.
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			/// <summary>
			/// Size cache: cachedSizeId holds the token of the pass that last computed cachedSize.
			/// NonSerialized keeps both out of .NET binary serialization.
			/// </summary>
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Returns the encoded byte length of this entry, which parents add through
			/// SizeCalculator.GetMessageSize. A second call with the same token object, compared by
			/// reference, returns the stored size without recomputing, so changing Key or Value
			/// between two calls under one token is not reflected; a new token forces a fresh sum.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				// Each present field adds its tag size plus its value size, mirroring Serialize
				// field for field; a field added to one method must be added to the other with the
				// same condition.
				if(Key != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Key);

				if(Value != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(Value);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// A player count plus a repeated list of KeyValueEntry segments, carried inside
		/// SimpleConnectOutput and SimpleRegisterOutput.
		/// </summary>
		public class PlayerInsightState : Message
		{
			#region Properties
			int playersOnline;
			public int PlayersOnline { get { return this.playersOnline; } set { this.playersOnline = value; } }
			List<KeyValueEntry> segments;
			public List<KeyValueEntry> Segments { get { return this.segments; } set { this.segments = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// PlayersOnline is written as a varint under field 1 only when non-zero, so a count of
			/// zero cannot be told apart from an absent one after a round trip. Each non-null
			/// segment gets its own field-2 entry; null items are dropped and an empty list writes
			/// nothing.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(PlayersOnline != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(PlayersOnline);
				}
				if(Segments != null && Segments.Count > 0)
				{
					foreach(KeyValueEntry item in Segments)
					{
						if(item != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Each field-2 occurrence appends one entry, creating the list on the first one, so a
			/// message without segments leaves Segments null rather than empty. Entries are
			/// appended to any list already assigned before Deserialize was called.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.Varint)
								PlayersOnline = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "PlayersOnline");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Segments == null)
									Segments = new List<KeyValueEntry>();
								Segments.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Segments");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			/// <summary>
			/// Per-token size cache; see KeyValueEntry for how the token is matched.
			/// </summary>
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Nested entries are measured with the same token, so each entry fills its own cache
			/// during the same pass and a repeated call under that token returns at once.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(PlayersOnline != 0)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetInt32Size(PlayersOnline);

				if(Segments != null && Segments.Count > 0)
				{
					foreach(KeyValueEntry item in Segments)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Failure body that GetError decodes when the expected error type is PlayerIOError: an
		/// integer code and a message.
		/// </summary>
		public class ErrorOutput : Message
		{
			#region Properties
			int errorCode;
			public int ErrorCode { get { return this.errorCode; } set { this.errorCode = value; } }
			string errorMessage;
			public string ErrorMessage { get { return this.errorMessage; } set { this.errorMessage = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// ErrorCode is a varint under field 1 and is omitted when 0; ErrorMessage is field 2
			/// and is omitted when null.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(ErrorCode != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(ErrorCode);
				}
				if(ErrorMessage != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(ErrorMessage);
				}
			}

			/// <summary>
			/// Decodes the two fields in any order; a body holding neither field yields code 0 and
			/// a null message, and a repeated field keeps its last value.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.Varint)
								ErrorCode = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "ErrorCode");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								ErrorMessage = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Message");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			/// <summary>
			/// Per-token size cache shared in form with the other messages.
			/// </summary>
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// A code of 0 with a null message gives a size of 0, matching the empty output of
			/// Serialize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(ErrorCode != 0)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetInt32Size(ErrorCode);

				if(ErrorMessage != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(ErrorMessage);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// An address and port, one element of CreateJoinRoomOutput's Endpoints list.
		/// </summary>
		public class RoomServerEndpoint : Message
		{
			#region Properties
			string address;
			public string Address { get { return this.address; } set { this.address = value; } }
			int port;
			public int Port { get { return this.port; } set { this.port = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Address goes in field 1 and Port in field 2 as a varint; port 0 is left out and
			/// reads back as 0. In protobuf wire format the Port tag is the single byte 0x10 ((2
			/// &lt;&lt; 3) | 0).
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Address != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Address);
				}
				if(Port != 0)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(Port);
				}
			}

			/// <summary>
			/// Reads both fields in any order; a second occurrence of either replaces the first.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Address = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Address");
							break;
						}
						case 2:
						{
							if(wt == WireType.Varint)
								Port = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Port");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Sums the present fields, with the same null and zero tests as Serialize, and caches
			/// the total under the token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Address != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Address);

				if(Port != 0)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetInt32Size(Port);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Request body for method 27, filled by CreateJoinRoom. Fields 1 to 6 carry room id, room
		/// type, visibility, room data entries, join data entries and the dev-room flag.
		/// </summary>
		public class CreateJoinRoomArgs : Message
		{
			#region Properties
			string roomId;
			public string RoomId { get { return this.roomId; } set { this.roomId = value; } }
			string roomType;
			public string RoomType { get { return this.roomType; } set { this.roomType = value; } }
			bool visible;
			public bool Visible { get { return this.visible; } set { this.visible = value; } }
			List<KeyValueEntry> roomData;
			public List<KeyValueEntry> RoomData { get { return this.roomData; } set { this.roomData = value; } }
			List<KeyValueEntry> joinData;
			public List<KeyValueEntry> JoinData { get { return this.joinData; } set { this.joinData = value; } }
			bool isDevRoom;
			public bool IsDevRoom { get { return this.isDevRoom; } set { this.isDevRoom = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Booleans are written only when true, so false and absent are the same on the wire.
			/// RoomData and JoinData are separate repeated fields 4 and 5; entries are written in
			/// list order with null items skipped, and the reader rebuilds each list in that order.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if(RoomType != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(RoomType);
				}
				if(Visible)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(Visible);
				}
				if(RoomData != null && RoomData.Count > 0)
				{
					foreach(KeyValueEntry item in RoomData)
					{
						if(item != null)
						{
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(JoinData != null && JoinData.Count > 0)
				{
					foreach(KeyValueEntry item in JoinData)
					{
						if(item != null)
						{
							writer.WriteTag(5, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(IsDevRoom)
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(IsDevRoom);
				}
			}

			/// <summary>
			/// Each field-4 or field-5 occurrence appends one KeyValueEntry to RoomData or
			/// JoinData, so entries of both lists may interleave on the wire and still land in the
			/// right list.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								RoomId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "RoomId");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								RoomType = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "RoomType");
							break;
						}
						case 3:
						{
							if(wt == WireType.Varint)
								Visible = reader.ReadBool();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Visible");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(RoomData == null)
									RoomData = new List<KeyValueEntry>();
								RoomData.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "RoomData");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(JoinData == null)
									JoinData = new List<KeyValueEntry>();
								JoinData.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "JoinData");
							break;
						}
						case 6:
						{
							if(wt == WireType.Varint)
								IsDevRoom = reader.ReadBool();
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "IsDevRoom");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			/// <summary>
			/// Per-token size cache; nested entries keep their own caches under the same token.
			/// </summary>
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Adds each present field in the order Serialize writes it; each RoomData and JoinData
			/// entry adds its tag plus its own size computed under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(RoomId != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(RoomId);

				if(RoomType != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(RoomType);

				if(Visible)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetBoolSize(Visible);

				if(RoomData != null && RoomData.Count > 0)
				{
					foreach(KeyValueEntry item in RoomData)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(JoinData != null && JoinData.Count > 0)
				{
					foreach(KeyValueEntry item in JoinData)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(IsDevRoom)
					size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetBoolSize(IsDevRoom);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Reply to method 27: the room id, a join key and a list of room server endpoints.
		/// </summary>
		public class CreateJoinRoomOutput : Message
		{
			#region Properties
			string roomId;
			public string RoomId { get { return this.roomId; } set { this.roomId = value; } }
			string joinKey;
			public string JoinKey { get { return this.joinKey; } set { this.joinKey = value; } }
			List<RoomServerEndpoint> endpoints;
			public List<RoomServerEndpoint> Endpoints { get { return this.endpoints; } set { this.endpoints = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Endpoints are nested RoomServerEndpoint messages, each written under field 3; a null
			/// or empty list writes nothing.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if(JoinKey != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(JoinKey);
				}
				if(Endpoints != null && Endpoints.Count > 0)
				{
					foreach(RoomServerEndpoint item in Endpoints)
					{
						if(item != null)
						{
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Endpoints stays null when the reply has no field 3, so code reading it must handle
			/// null and not only an empty list.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								RoomId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "RoomId");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								JoinKey = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "JoinKey");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Endpoints == null)
									Endpoints = new List<RoomServerEndpoint>();
								Endpoints.Add(reader.ReadMessage<RoomServerEndpoint>(new RoomServerEndpoint()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Endpoints");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Strings add their size when non-null, and each endpoint adds its tag plus its nested
			/// size under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(RoomId != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(RoomId);

				if(JoinKey != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(JoinKey);

				if(Endpoints != null && Endpoints.Count > 0)
				{
					foreach(RoomServerEndpoint item in Endpoints)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Describes a room: id, type, online user count and a list of room data entries.
		/// </summary>
		public class OnlineRoomContext : Message
		{
			#region Properties
			string id;
			public string Id { get { return this.id; } set { this.id = value; } }
			string roomType;
			public string RoomType { get { return this.roomType; } set { this.roomType = value; } }
			int onlineUsers;
			public int OnlineUsers { get { return this.onlineUsers; } set { this.onlineUsers = value; } }
			List<KeyValueEntry> roomData;
			public List<KeyValueEntry> RoomData { get { return this.roomData; } set { this.roomData = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// OnlineUsers uses varint field 3 and is omitted at 0; RoomData entries use field 4,
			/// one entry per non-null item.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Id != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Id);
				}
				if(RoomType != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(RoomType);
				}
				if(OnlineUsers != 0)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteInt32(OnlineUsers);
				}
				if(RoomData != null && RoomData.Count > 0)
				{
					foreach(KeyValueEntry item in RoomData)
					{
						if(item != null)
						{
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Scalar fields keep their last occurrence, while RoomData grows by one entry per
			/// field-4 occurrence, created on the first.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Id = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Id");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								RoomType = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "RoomType");
							break;
						}
						case 3:
						{
							if(wt == WireType.Varint)
								OnlineUsers = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "OnlineUsers");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(RoomData == null)
									RoomData = new List<KeyValueEntry>();
								RoomData.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "RoomData");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Sums the four fields under the same tests as Serialize and caches the result for the
			/// token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Id != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Id);

				if(RoomType != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(RoomType);

				if(OnlineUsers != 0)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetInt32Size(OnlineUsers);

				if(RoomData != null && RoomData.Count > 0)
				{
					foreach(KeyValueEntry item in RoomData)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Request body for method 50, filled by WriteError: four strings and a list of extra-data
		/// entries.
		/// </summary>
		public class WriteErrorArgs : Message
		{
			#region Properties
			string source;
			public string Source { get { return this.source; } set { this.source = value; } }
			string error;
			public string Error { get { return this.error; } set { this.error = value; } }
			string details;
			public string Details { get { return this.details; } set { this.details = value; } }
			string stacktrace;
			public string Stacktrace { get { return this.stacktrace; } set { this.stacktrace = value; } }
			List<KeyValueEntry> extraData;
			public List<KeyValueEntry> ExtraData { get { return this.extraData; } set { this.extraData = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// The four strings take fields 1 to 4 and are skipped when null, so a missing stack
			/// trace simply does not appear on the wire; extra-data entries follow as field 5.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Source != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Source);
				}
				if(Error != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Error);
				}
				if(Details != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(Details);
				}
				if(Stacktrace != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(Stacktrace);
				}
				if(ExtraData != null && ExtraData.Count > 0)
				{
					foreach(KeyValueEntry item in ExtraData)
					{
						if(item != null)
						{
							writer.WriteTag(5, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Reads the four strings and appends extra-data entries; unknown tags are skipped.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Source = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Source");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Error = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Error");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
								Details = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Details");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
								Stacktrace = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "Stacktrace");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(ExtraData == null)
									ExtraData = new List<KeyValueEntry>();
								ExtraData.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "ExtraData");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// String fields add their encoded size only when non-null; extra-data entries add
			/// their nested size under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Source != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Source);

				if(Error != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(Error);

				if(Details != null)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(Details);

				if(Stacktrace != null)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(Stacktrace);

				if(ExtraData != null && ExtraData.Count > 0)
				{
					foreach(KeyValueEntry item in ExtraData)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Empty reply to method 50; it has no fields of its own.
		/// </summary>
		public class WriteErrorOutput : Message
		{
			#region Properties
			#endregion
			#region Methods
			/// <summary>
			/// Writes nothing, so its encoded size is 0 bytes.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
			}

			/// <summary>
			/// Skips every field it meets, so any content in the reply is consumed and discarded.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{
					reader.Skip(tag, wt);
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// The result is always 0, whether or not the token was seen before.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// A named Value, the element type of Value.ObjectProperties, DatabaseObject.Properties and
		/// ObjectChangeset.Changes. Since Value can hold ObjectProperty lists, the two types
		/// recurse into each other.
		/// </summary>
		public class ObjectProperty : Message
		{
			#region Properties
			string name;
			public string Name { get { return this.name; } set { this.name = value; } }
			Value value;
			public Value Value { get { return this.value; } set { this.value = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// The nested Value is written as a length-delimited message under field 2 with the
			/// same sizeCacheId, so its size comes from the same pass.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Name != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Name);
				}
				if(Value != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteMessage(Value, sizeCacheId);
				}
			}

			/// <summary>
			/// A repeated field 2 replaces the Value rather than merging into it, because each
			/// occurrence reads into a fresh Value.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Name = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Name");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Value = reader.ReadMessage<Value>(new Value());
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Value");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// The nested Value's cost comes from SizeCalculator.GetMessageSize with the same
			/// token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Name != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Name);

				if(Value != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(Value, sizeCacheId);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// A tagged value: ValueType names the kind, alongside one field per kind of payload and
		/// lists for array and object children, each wrapping another Value, so a Value can
		/// describe a tree of any depth. Nothing here ties the payload fields to ValueType;
		/// Serialize writes every non-default field it finds.
		/// </summary>
		public class Value : Message
		{
			#region Properties
			/// <summary>
			/// ValueKind.String is 0, so a Value of kind String never writes field 1 and reads back
			/// as String by default.
			/// </summary>
			ValueKind valueType;
			public ValueKind ValueType { get { return this.valueType; } set { this.valueType = value; } }
			string stringValue;
			public string StringValue { get { return this.stringValue; } set { this.stringValue = value; } }
			int intValue;
			public int IntValue { get { return this.intValue; } set { this.intValue = value; } }
			uint uintValue;
			public uint UIntValue { get { return this.uintValue; } set { this.uintValue = value; } }
			long longValue;
			public long LongValue { get { return this.longValue; } set { this.longValue = value; } }
			bool boolValue;
			public bool BoolValue { get { return this.boolValue; } set { this.boolValue = value; } }
			float floatValue;
			public float FloatValue { get { return this.floatValue; } set { this.floatValue = value; } }
			double doubleValue;
			public double DoubleValue { get { return this.doubleValue; } set { this.doubleValue = value; } }
			byte[] byteArrayValue;
			public byte[] ByteArrayValue { get { return this.byteArrayValue; } set { this.byteArrayValue = value; } }
			/// <summary>
			/// Held as a plain long and written as a varint under field 10; its unit is not
			/// interpreted here.
			/// </summary>
			long dateTimeValue;
			public long DateTimeValue { get { return this.dateTimeValue; } set { this.dateTimeValue = value; } }
			List<ArrayProperty> arrayProperties;
			public List<ArrayProperty> ArrayProperties { get { return this.arrayProperties; } set { this.arrayProperties = value; } }
			List<ObjectProperty> objectProperties;
			public List<ObjectProperty> ObjectProperties { get { return this.objectProperties; } set { this.objectProperties = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Each field is written only when it differs from its default. For floating point the
			/// test is != 0, so 0.0 and -0.0 are both left out and read back as +0, while NaN is
			/// written. Floats go out as Fixed32 under field 7 and doubles as Fixed64 under field
			/// 8; in protobuf wire format their tag bytes are 0x3D ((7 &lt;&lt; 3) | 5) and 0x41
			/// ((8 &lt;&lt; 3) | 1).
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if((int)ValueType != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32((int)ValueType);
				}
				if(StringValue != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(StringValue);
				}
				if(IntValue != 0)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteInt32(IntValue);
				}
				if(UIntValue != 0)
				{
					writer.WriteTag(4, WireType.Varint);
					writer.WriteUInt32(UIntValue);
				}
				if(LongValue != 0L)
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteInt64(LongValue);
				}
				if(BoolValue)
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(BoolValue);
				}
				if(FloatValue != 0F)
				{
					writer.WriteTag(7, WireType.Fixed32);
					writer.WriteFloat(FloatValue);
				}
				if(DoubleValue != 0D)
				{
					writer.WriteTag(8, WireType.Fixed64);
					writer.WriteDouble(DoubleValue);
				}
				// An empty byte array is still written, since only null is skipped.
				if(ByteArrayValue != null)
				{
					writer.WriteTag(9, WireType.LengthDelimited);
					writer.WriteBytes(ByteArrayValue);
				}
				if(DateTimeValue != 0L)
				{
					writer.WriteTag(10, WireType.Varint);
					writer.WriteInt64(DateTimeValue);
				}
				// Array and object children follow all scalar fields, each as its own
				// length-delimited entry under field 11 or 12, recursing with the same token.
				if(ArrayProperties != null && ArrayProperties.Count > 0)
				{
					foreach(ArrayProperty item in ArrayProperties)
					{
						if(item != null)
						{
							writer.WriteTag(11, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(ObjectProperties != null && ObjectProperties.Count > 0)
				{
					foreach(ObjectProperty item in ObjectProperties)
					{
						if(item != null)
						{
							writer.WriteTag(12, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Every field is checked against its expected wire type; a float sent as a varint, for
			/// example, throws WireTypeMismatchException instead of being misread.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							// The int is cast to ValueKind without a range check, so a kind number
							// with no named member is kept as an unnamed enum value.
							if(wt == WireType.Varint)
								ValueType = (ValueKind)reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "ValueType");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								StringValue = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "String");
							break;
						}
						case 3:
						{
							if(wt == WireType.Varint)
								IntValue = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Int");
							break;
						}
						case 4:
						{
							if(wt == WireType.Varint)
								UIntValue = reader.ReadUInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "UInt");
							break;
						}
						case 5:
						{
							if(wt == WireType.Varint)
								LongValue = reader.ReadInt64();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "Long");
							break;
						}
						case 6:
						{
							if(wt == WireType.Varint)
								BoolValue = reader.ReadBool();
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "Bool");
							break;
						}
						case 7:
						{
							if(wt == WireType.Fixed32)
								FloatValue = reader.ReadFloat();
							else
								throw new ProtoErrors.WireTypeMismatchException(7, "Float");
							break;
						}
						case 8:
						{
							if(wt == WireType.Fixed64)
								DoubleValue = reader.ReadDouble();
							else
								throw new ProtoErrors.WireTypeMismatchException(8, "Double");
							break;
						}
						case 9:
						{
							if(wt == WireType.LengthDelimited)
								ByteArrayValue = reader.ReadBytes();
							else
								throw new ProtoErrors.WireTypeMismatchException(9, "ByteArray");
							break;
						}
						case 10:
						{
							if(wt == WireType.Varint)
								DateTimeValue = reader.ReadInt64();
							else
								throw new ProtoErrors.WireTypeMismatchException(10, "DateTime");
							break;
						}
						case 11:
						{
							if(wt == WireType.LengthDelimited)
							{
								// Children are appended in wire order, and the lists stay null
								// when the value has no children.
								if(ArrayProperties == null)
									ArrayProperties = new List<ArrayProperty>();
								ArrayProperties.Add(reader.ReadMessage<ArrayProperty>(new ArrayProperty()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(11, "ArrayProperties");
							break;
						}
						case 12:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(ObjectProperties == null)
									ObjectProperties = new List<ObjectProperty>();
								ObjectProperties.Add(reader.ReadMessage<ObjectProperty>(new ObjectProperty()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(12, "ObjectProperties");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			/// <summary>
			/// Per-token size cache; in a tree each node keeps its own.
			/// </summary>
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Walks the same fields with the same default tests as Serialize. The token is passed
			/// down to every child, so in one pass each node of a nested tree is measured once and
			/// later calls under that token return the cached size.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if((int)ValueType != 0)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetInt32Size((int)ValueType);

				if(StringValue != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(StringValue);

				if(IntValue != 0)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetInt32Size(IntValue);

				if(UIntValue != 0)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetUInt32Size(UIntValue);

				if(LongValue != 0L)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetInt64Size(LongValue);

				if(BoolValue)
					size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetBoolSize(BoolValue);

				if(FloatValue != 0F)
					size += SizeCalculator.GetTagSize(7) + SizeCalculator.GetFloatSize(FloatValue);

				if(DoubleValue != 0D)
					size += SizeCalculator.GetTagSize(8) + SizeCalculator.GetDoubleSize(DoubleValue);

				if(ByteArrayValue != null)
					size += SizeCalculator.GetTagSize(9) + SizeCalculator.GetBytesSize(ByteArrayValue);

				if(DateTimeValue != 0L)
					size += SizeCalculator.GetTagSize(10) + SizeCalculator.GetInt64Size(DateTimeValue);

				if(ArrayProperties != null && ArrayProperties.Count > 0)
				{
					foreach(ArrayProperty item in ArrayProperties)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(11) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(ObjectProperties != null && ObjectProperties.Count > 0)
				{
					foreach(ObjectProperty item in ObjectProperties)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(12) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// An index and a Value, the element type of Value.ArrayProperties.
		/// </summary>
		public class ArrayProperty : Message
		{
			#region Properties
			int index;
			public int Index { get { return this.index; } set { this.index = value; } }
			Value value;
			public Value Value { get { return this.value; } set { this.value = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Index 0 is not written, so an element at index 0 carries only its Value and reads
			/// back with Index 0.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Index != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(Index);
				}
				if(Value != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteMessage(Value, sizeCacheId);
				}
			}

			/// <summary>
			/// A repeated field 2 replaces the Value with a fresh one; the index keeps its last
			/// occurrence.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.Varint)
								Index = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Index");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Value = reader.ReadMessage<Value>(new Value());
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Value");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Adds the index when non-zero and the nested Value's size under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Index != 0)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetInt32Size(Index);

				if(Value != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(Value, sizeCacheId);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// A stored object: key, version string, named properties and a creator number, used in
		/// LoadObjectsOutput, LoadIndexRangeOutput and LoadMyPlayerObjectOutput.
		/// </summary>
		public class DatabaseObject : Message
		{
			#region Properties
			string key;
			public string Key { get { return this.key; } set { this.key = value; } }
			string version;
			public string Version { get { return this.version; } set { this.version = value; } }
			List<ObjectProperty> properties;
			public List<ObjectProperty> Properties { get { return this.properties; } set { this.properties = value; } }
			uint creator;
			public uint Creator { get { return this.creator; } set { this.creator = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Creator is an unsigned varint under field 4, omitted at 0 and written after the
			/// property list.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Key != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if(Version != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Version);
				}
				if(Properties != null && Properties.Count > 0)
				{
					foreach(ObjectProperty item in Properties)
					{
						if(item != null)
						{
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(Creator != 0)
				{
					writer.WriteTag(4, WireType.Varint);
					writer.WriteUInt32(Creator);
				}
			}

			/// <summary>
			/// Properties accumulate one ObjectProperty per field-3 occurrence, keeping wire order;
			/// Creator is read as unsigned, matching how Serialize writes it.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Key = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Key");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Version = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Version");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Properties == null)
									Properties = new List<ObjectProperty>();
								Properties.Add(reader.ReadMessage<ObjectProperty>(new ObjectProperty()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Properties");
							break;
						}
						case 4:
						{
							if(wt == WireType.Varint)
								Creator = reader.ReadUInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "Creator");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Strings add their size when non-null, each property adds its nested size, and
			/// Creator adds its unsigned varint size when non-zero.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Key != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Key);

				if(Version != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(Version);

				if(Properties != null && Properties.Count > 0)
				{
					foreach(ObjectProperty item in Properties)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(Creator != 0)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetUInt32Size(Creator);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Request body for method 85, built by LoadObjectsCaller from its ObjectIds field.
		/// </summary>
		public class LoadObjectsArgs : Message
		{
			#region Properties
			List<ObjectId> objectIds;
			public List<ObjectId> ObjectIds { get { return this.objectIds; } set { this.objectIds = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Each non-null ObjectId becomes one field-1 entry; a null or empty list produces an
			/// empty body.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(ObjectIds != null && ObjectIds.Count > 0)
				{
					foreach(ObjectId item in ObjectIds)
					{
						if(item != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Rebuilds the ObjectId list in wire order; with no field 1 the list stays null.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(ObjectIds == null)
									ObjectIds = new List<ObjectId>();
								ObjectIds.Add(reader.ReadMessage<ObjectId>(new ObjectId()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "ObjectIds");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Only the repeated ObjectId entries contribute, each under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(ObjectIds != null && ObjectIds.Count > 0)
				{
					foreach(ObjectId item in ObjectIds)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Names a table and a list of keys in it.
		/// </summary>
		public class ObjectId : Message
		{
			#region Properties
			string table;
			public string Table { get { return this.table; } set { this.table = value; } }
			List<string> keys;
			public List<string> Keys { get { return this.keys; } set { this.keys = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Keys form a repeated string field: each non-null key is its own field-2 entry, and
			/// null keys are dropped, so the reader can get fewer keys than the list held.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Table != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if(Keys != null && Keys.Count > 0)
				{
					foreach(string item in Keys)
					{
						if(item != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
			}

			/// <summary>
			/// Each field-2 string is appended to Keys in wire order; the table keeps its last
			/// occurrence.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Table = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Table");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Keys == null)
									Keys = new List<string>();
								Keys.Add(reader.ReadString());
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Keys");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Adds the table name and each non-null key with its own tag.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Table != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Table);

				if(Keys != null && Keys.Count > 0)
				{
					foreach(string item in Keys)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(item);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Reply to method 85: the loaded database objects in wire order.
		/// </summary>
		public class LoadObjectsOutput : Message
		{
			#region Properties
			List<DatabaseObject> objects;
			public List<DatabaseObject> Objects { get { return this.objects; } set { this.objects = value; } }
			#endregion
			#region Methods
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Objects != null && Objects.Count > 0)
				{
					foreach(DatabaseObject item in Objects)
					{
						if(item != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Objects stays null when the reply holds none.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Objects == null)
									Objects = new List<DatabaseObject>();
								Objects.Add(reader.ReadMessage<DatabaseObject>(new DatabaseObject()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Objects");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Each object adds its tag plus its nested size computed under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Objects != null && Objects.Count > 0)
				{
					foreach(DatabaseObject item in Objects)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// A change to one object identified by table and key, with an OnlyIfVersion string, the
		/// changed properties and a full-overwrite flag.
		/// </summary>
		public class ObjectChangeset : Message
		{
			#region Properties
			string table;
			public string Table { get { return this.table; } set { this.table = value; } }
			string key;
			public string Key { get { return this.key; } set { this.key = value; } }
			string onlyIfVersion;
			public string OnlyIfVersion { get { return this.onlyIfVersion; } set { this.onlyIfVersion = value; } }
			List<ObjectProperty> changes;
			public List<ObjectProperty> Changes { get { return this.changes; } set { this.changes = value; } }
			bool fullOverwrite;
			public bool FullOverwrite { get { return this.fullOverwrite; } set { this.fullOverwrite = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// FullOverwrite is written only when true; OnlyIfVersion is skipped when null but
			/// written when it is an empty string.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Table != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if(Key != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if(OnlyIfVersion != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(OnlyIfVersion);
				}
				if(Changes != null && Changes.Count > 0)
				{
					foreach(ObjectProperty item in Changes)
					{
						if(item != null)
						{
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(FullOverwrite)
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(FullOverwrite);
				}
			}

			/// <summary>
			/// Changes grow one ObjectProperty per field-4 occurrence; the other fields keep their
			/// last occurrence.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Table = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Table");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Key = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Key");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
								OnlyIfVersion = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "OnlyIfVersion");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Changes == null)
									Changes = new List<ObjectProperty>();
								Changes.Add(reader.ReadMessage<ObjectProperty>(new ObjectProperty()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "Changes");
							break;
						}
						case 5:
						{
							if(wt == WireType.Varint)
								FullOverwrite = reader.ReadBool();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "FullOverwrite");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Sums the five fields under the same tests as Serialize, reusing each property's
			/// cached size for the token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Table != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Table);

				if(Key != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(Key);

				if(OnlyIfVersion != null)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(OnlyIfVersion);

				if(Changes != null && Changes.Count > 0)
				{
					foreach(ObjectProperty item in Changes)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(FullOverwrite)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetBoolSize(FullOverwrite);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Request body for method 97, filled from LoadIndexRangeCaller's public fields.
		/// </summary>
		public class LoadIndexRangeArgs : Message
		{
			#region Properties
			string table;
			public string Table { get { return this.table; } set { this.table = value; } }
			string index;
			public string Index { get { return this.index; } set { this.index = value; } }
			List<Value> startIndexValue;
			public List<Value> StartIndexValue { get { return this.startIndexValue; } set { this.startIndexValue = value; } }
			List<Value> stopIndexValue;
			public List<Value> StopIndexValue { get { return this.stopIndexValue; } set { this.stopIndexValue = value; } }
			int limit;
			public int Limit { get { return this.limit; } set { this.limit = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// StartIndexValue and StopIndexValue are separate repeated Value fields 3 and 4, so a
			/// bound with several parts is sent as one entry per part in list order. Limit 0 is not
			/// written.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Table != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if(Index != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Index);
				}
				if(StartIndexValue != null && StartIndexValue.Count > 0)
				{
					foreach(Value item in StartIndexValue)
					{
						if(item != null)
						{
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(StopIndexValue != null && StopIndexValue.Count > 0)
				{
					foreach(Value item in StopIndexValue)
					{
						if(item != null)
						{
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(Limit != 0)
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteInt32(Limit);
				}
			}

			/// <summary>
			/// Values under fields 3 and 4 append to separate lists, keeping their wire order; a
			/// missing bound leaves its list null.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Table = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Table");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Index = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Index");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(StartIndexValue == null)
									StartIndexValue = new List<Value>();
								StartIndexValue.Add(reader.ReadMessage<Value>(new Value()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "StartIndexValue");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(StopIndexValue == null)
									StopIndexValue = new List<Value>();
								StopIndexValue.Add(reader.ReadMessage<Value>(new Value()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "StopIndexValue");
							break;
						}
						case 5:
						{
							if(wt == WireType.Varint)
								Limit = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "Limit");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Each bound part adds its tag plus its nested size; Limit adds its varint size only
			/// when non-zero.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Table != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Table);

				if(Index != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(Index);

				if(StartIndexValue != null && StartIndexValue.Count > 0)
				{
					foreach(Value item in StartIndexValue)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(StopIndexValue != null && StopIndexValue.Count > 0)
				{
					foreach(Value item in StopIndexValue)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(Limit != 0)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetInt32Size(Limit);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Reply to method 97, with the same single repeated DatabaseObject field as
		/// LoadObjectsOutput.
		/// </summary>
		public class LoadIndexRangeOutput : Message
		{
			#region Properties
			List<DatabaseObject> objects;
			public List<DatabaseObject> Objects { get { return this.objects; } set { this.objects = value; } }
			#endregion
			#region Methods
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Objects != null && Objects.Count > 0)
				{
					foreach(DatabaseObject item in Objects)
					{
						if(item != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Objects stays null when the reply holds none.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(Objects == null)
									Objects = new List<DatabaseObject>();
								Objects.Add(reader.ReadMessage<DatabaseObject>(new DatabaseObject()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Objects");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Each object adds its tag plus its nested size under the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Objects != null && Objects.Count > 0)
				{
					foreach(DatabaseObject item in Objects)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Empty request body for method 103.
		/// </summary>
		public class LoadMyPlayerObjectArgs : Message
		{
			#region Properties
			#endregion
			#region Methods
			/// <summary>
			/// Writes nothing; the request carries no arguments.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
			}

			/// <summary>
			/// Discards any fields present.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{
					reader.Skip(tag, wt);
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// The result is always 0.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Reply to method 103 holding a single DatabaseObject.
		/// </summary>
		public class LoadMyPlayerObjectOutput : Message
		{
			#region Properties
			DatabaseObject playerObject;
			public DatabaseObject PlayerObject { get { return this.playerObject; } set { this.playerObject = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// A null PlayerObject writes nothing, and the reader then leaves it null.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(PlayerObject != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteMessage(PlayerObject, sizeCacheId);
				}
			}

			/// <summary>
			/// A second field-1 occurrence replaces the first object instead of merging into it.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								PlayerObject = reader.ReadMessage<DatabaseObject>(new DatabaseObject());
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "PlayerObject");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Size is zero without a player object, else its tag plus its nested size.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(PlayerObject != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(PlayerObject, sizeCacheId);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Request body for method 400, filled by SimpleConnect.
		/// </summary>
		public class SimpleConnectArgs : Message
		{
			#region Properties
			string gameId;
			public string GameId { get { return this.gameId; } set { this.gameId = value; } }
			string usernameOrEmail;
			public string UsernameOrEmail { get { return this.usernameOrEmail; } set { this.usernameOrEmail = value; } }
			string password;
			public string Password { get { return this.password; } set { this.password = value; } }
			List<string> playerInsightSegments;
			public List<string> PlayerInsightSegments { get { return this.playerInsightSegments; } set { this.playerInsightSegments = value; } }
			string clientAPI;
			public string ClientAPI { get { return this.clientAPI; } set { this.clientAPI = value; } }
			List<KeyValueEntry> clientInfo;
			public List<KeyValueEntry> ClientInfo { get { return this.clientInfo; } set { this.clientInfo = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// PlayerInsightSegments is a repeated string field 4 and ClientInfo a repeated message
			/// field 6; both drop null items and write nothing when empty. Strings such as Password
			/// are written as given.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(GameId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if(UsernameOrEmail != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(UsernameOrEmail);
				}
				if(Password != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(Password);
				}
				if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach(string item in PlayerInsightSegments)
					{
						if(item != null)
						{
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
				if(ClientAPI != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if(ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach(KeyValueEntry item in ClientInfo)
					{
						if(item != null)
						{
							writer.WriteTag(6, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Repeated fields 4 and 6 append in wire order, created on first use; scalar strings
			/// keep their last occurrence.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								GameId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "GameId");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								UsernameOrEmail = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "UsernameOrEmail");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
								Password = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Password");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(PlayerInsightSegments == null)
									PlayerInsightSegments = new List<string>();
								PlayerInsightSegments.Add(reader.ReadString());
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "PlayerInsightSegments");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
								ClientAPI = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "ClientAPI");
							break;
						}
						case 6:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(ClientInfo == null)
									ClientInfo = new List<KeyValueEntry>();
								ClientInfo.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "ClientInfo");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Adds each non-null string and each non-null list item, mirroring Serialize's order
			/// and tests.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(GameId != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(GameId);

				if(UsernameOrEmail != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(UsernameOrEmail);

				if(Password != null)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(Password);

				if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach(string item in PlayerInsightSegments)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(item);
					}
				}

				if(ClientAPI != null)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(ClientAPI);

				if(ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach(KeyValueEntry item in ClientInfo)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Reply to method 400: token, user id, branding flag, a redirect map string, partner id
		/// and a PlayerInsightState.
		/// </summary>
		public class SimpleConnectOutput : Message
		{
			#region Properties
			string token;
			public string Token { get { return this.token; } set { this.token = value; } }
			string userId;
			public string UserId { get { return this.userId; } set { this.userId = value; } }
			bool showBranding;
			public bool ShowBranding { get { return this.showBranding; } set { this.showBranding = value; } }
			string gameFSRedirectMap;
			public string GameFSRedirectMap { get { return this.gameFSRedirectMap; } set { this.gameFSRedirectMap = value; } }
			string partnerId;
			public string PartnerId { get { return this.partnerId; } set { this.partnerId = value; } }
			PlayerInsightState playerInsightState;
			public PlayerInsightState PlayerInsightState { get { return this.playerInsightState; } set { this.playerInsightState = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// ShowBranding is written only when true; PlayerInsightState is a nested message under
			/// field 6, omitted when null.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Token != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if(UserId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if(ShowBranding)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if(GameFSRedirectMap != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				if(PartnerId != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				if(PlayerInsightState != null)
				{
					writer.WriteTag(6, WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
			}

			/// <summary>
			/// PlayerInsightState is decoded as one nested message, and a later field-6 occurrence
			/// replaces it.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Token = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Token");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								UserId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "UserId");
							break;
						}
						case 3:
						{
							if(wt == WireType.Varint)
								ShowBranding = reader.ReadBool();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "ShowBranding");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
								GameFSRedirectMap = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "GameFSRedirectMap");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
								PartnerId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "PartnerId");
							break;
						}
						case 6:
						{
							if(wt == WireType.LengthDelimited)
								PlayerInsightState = reader.ReadMessage<PlayerInsightState>(new PlayerInsightState());
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "PlayerInsightState");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Adds the nested PlayerInsightState size under the same token, so its own segment
			/// entries are measured in the same pass.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Token != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Token);

				if(UserId != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(UserId);

				if(ShowBranding)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetBoolSize(ShowBranding);

				if(GameFSRedirectMap != null)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(GameFSRedirectMap);

				if(PartnerId != null)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(PartnerId);

				if(PlayerInsightState != null)
					size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetMessageSize(PlayerInsightState, sizeCacheId);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Request body for method 403, filled by SimpleRegister.
		/// </summary>
		public class SimpleRegisterArgs : Message
		{
			#region Properties
			string gameId;
			public string GameId { get { return this.gameId; } set { this.gameId = value; } }
			string username;
			public string Username { get { return this.username; } set { this.username = value; } }
			string password;
			public string Password { get { return this.password; } set { this.password = value; } }
			string email;
			public string Email { get { return this.email; } set { this.email = value; } }
			string captchaKey;
			public string CaptchaKey { get { return this.captchaKey; } set { this.captchaKey = value; } }
			string captchaValue;
			public string CaptchaValue { get { return this.captchaValue; } set { this.captchaValue = value; } }
			List<KeyValueEntry> extraData;
			public List<KeyValueEntry> ExtraData { get { return this.extraData; } set { this.extraData = value; } }
			string partnerId;
			public string PartnerId { get { return this.partnerId; } set { this.partnerId = value; } }
			List<string> playerInsightSegments;
			public List<string> PlayerInsightSegments { get { return this.playerInsightSegments; } set { this.playerInsightSegments = value; } }
			string clientAPI;
			public string ClientAPI { get { return this.clientAPI; } set { this.clientAPI = value; } }
			List<KeyValueEntry> clientInfo;
			public List<KeyValueEntry> ClientInfo { get { return this.clientInfo; } set { this.clientInfo = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Fields are written in the order 1, 2, 3, 4, 6, 7, 5, 8, 9, 10, 11, so CaptchaKey and
			/// CaptchaValue come before ExtraData on the wire despite their higher numbers. Readers
			/// match on tag, not position, so this order does not affect decoding.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(GameId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if(Username != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Username);
				}
				if(Password != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(Password);
				}
				if(Email != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(Email);
				}
				if(CaptchaKey != null)
				{
					writer.WriteTag(6, WireType.LengthDelimited);
					writer.WriteString(CaptchaKey);
				}
				if(CaptchaValue != null)
				{
					writer.WriteTag(7, WireType.LengthDelimited);
					writer.WriteString(CaptchaValue);
				}
				if(ExtraData != null && ExtraData.Count > 0)
				{
					foreach(KeyValueEntry item in ExtraData)
					{
						if(item != null)
						{
							writer.WriteTag(5, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if(PartnerId != null)
				{
					writer.WriteTag(8, WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach(string item in PlayerInsightSegments)
					{
						if(item != null)
						{
							writer.WriteTag(9, WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
				if(ClientAPI != null)
				{
					writer.WriteTag(10, WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if(ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach(KeyValueEntry item in ClientInfo)
					{
						if(item != null)
						{
							writer.WriteTag(11, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// The switch dispatches on tag, so a body with fields in numeric order decodes the
			/// same as one in Serialize's order.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								GameId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "GameId");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								Username = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Username");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
								Password = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "Password");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
								Email = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "Email");
							break;
						}
						case 6:
						{
							if(wt == WireType.LengthDelimited)
								CaptchaKey = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "CaptchaKey");
							break;
						}
						case 7:
						{
							if(wt == WireType.LengthDelimited)
								CaptchaValue = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(7, "CaptchaValue");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(ExtraData == null)
									ExtraData = new List<KeyValueEntry>();
								ExtraData.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "ExtraData");
							break;
						}
						case 8:
						{
							if(wt == WireType.LengthDelimited)
								PartnerId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(8, "PartnerId");
							break;
						}
						case 9:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(PlayerInsightSegments == null)
									PlayerInsightSegments = new List<string>();
								PlayerInsightSegments.Add(reader.ReadString());
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(9, "PlayerInsightSegments");
							break;
						}
						case 10:
						{
							if(wt == WireType.LengthDelimited)
								ClientAPI = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(10, "ClientAPI");
							break;
						}
						case 11:
						{
							if(wt == WireType.LengthDelimited)
							{
								if(ClientInfo == null)
									ClientInfo = new List<KeyValueEntry>();
								ClientInfo.Add(reader.ReadMessage<KeyValueEntry>(new KeyValueEntry()));
							}
							else
								throw new ProtoErrors.WireTypeMismatchException(11, "ClientInfo");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Sums fields in the order Serialize writes them; order does not change the total.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(GameId != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(GameId);

				if(Username != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(Username);

				if(Password != null)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(Password);

				if(Email != null)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(Email);

				if(CaptchaKey != null)
					size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetStringSize(CaptchaKey);

				if(CaptchaValue != null)
					size += SizeCalculator.GetTagSize(7) + SizeCalculator.GetStringSize(CaptchaValue);

				if(ExtraData != null && ExtraData.Count > 0)
				{
					foreach(KeyValueEntry item in ExtraData)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				if(PartnerId != null)
					size += SizeCalculator.GetTagSize(8) + SizeCalculator.GetStringSize(PartnerId);

				if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach(string item in PlayerInsightSegments)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(9) + SizeCalculator.GetStringSize(item);
					}
				}

				if(ClientAPI != null)
					size += SizeCalculator.GetTagSize(10) + SizeCalculator.GetStringSize(ClientAPI);

				if(ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach(KeyValueEntry item in ClientInfo)
					{
						if(item != null)
							size += SizeCalculator.GetTagSize(11) + SizeCalculator.GetMessageSize(item, sizeCacheId);
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Reply to method 403, with the same six fields and numbers as SimpleConnectOutput.
		/// </summary>
		public class SimpleRegisterOutput : Message
		{
			#region Properties
			string token;
			public string Token { get { return this.token; } set { this.token = value; } }
			string userId;
			public string UserId { get { return this.userId; } set { this.userId = value; } }
			bool showBranding;
			public bool ShowBranding { get { return this.showBranding; } set { this.showBranding = value; } }
			string gameFSRedirectMap;
			public string GameFSRedirectMap { get { return this.gameFSRedirectMap; } set { this.gameFSRedirectMap = value; } }
			string partnerId;
			public string PartnerId { get { return this.partnerId; } set { this.partnerId = value; } }
			PlayerInsightState playerInsightState;
			public PlayerInsightState PlayerInsightState { get { return this.playerInsightState; } set { this.playerInsightState = value; } }
			#endregion
			#region Methods
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(Token != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if(UserId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if(ShowBranding)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if(GameFSRedirectMap != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				if(PartnerId != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				if(PlayerInsightState != null)
				{
					writer.WriteTag(6, WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
			}

			/// <summary>
			/// Reads the same six fields as SimpleConnectOutput; the nested PlayerInsightState is
			/// replaced by each field-6 occurrence.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.LengthDelimited)
								Token = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "Token");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								UserId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "UserId");
							break;
						}
						case 3:
						{
							if(wt == WireType.Varint)
								ShowBranding = reader.ReadBool();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "ShowBranding");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
								GameFSRedirectMap = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "GameFSRedirectMap");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
								PartnerId = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "PartnerId");
							break;
						}
						case 6:
						{
							if(wt == WireType.LengthDelimited)
								PlayerInsightState = reader.ReadMessage<PlayerInsightState>(new PlayerInsightState());
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "PlayerInsightState");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Adds each present field, with PlayerInsightState measured as a nested message under
			/// the same token.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(Token != null)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Token);

				if(UserId != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(UserId);

				if(ShowBranding)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetBoolSize(ShowBranding);

				if(GameFSRedirectMap != null)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(GameFSRedirectMap);

				if(PartnerId != null)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(PartnerId);

				if(PlayerInsightState != null)
					size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetMessageSize(PlayerInsightState, sizeCacheId);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}
		/// <summary>
		/// Failure body that GetError decodes for PlayerIORegistrationError: a code and message
		/// like ErrorOutput, plus four per-field messages in fields 3 to 6.
		/// </summary>
		public class RegistrationError : Message
		{
			#region Properties
			int errorCode;
			public int ErrorCode { get { return this.errorCode; } set { this.errorCode = value; } }
			string errorMessage;
			public string ErrorMessage { get { return this.errorMessage; } set { this.errorMessage = value; } }
			string usernameError;
			public string UsernameError { get { return this.usernameError; } set { this.usernameError = value; } }
			string passwordError;
			public string PasswordError { get { return this.passwordError; } set { this.passwordError = value; } }
			string emailError;
			public string EmailError { get { return this.emailError; } set { this.emailError = value; } }
			string captchaError;
			public string CaptchaError { get { return this.captchaError; } set { this.captchaError = value; } }
			#endregion
			#region Methods
			/// <summary>
			/// Fields 1 and 2 share numbers and wire types with ErrorOutput, so the same bytes also
			/// decode as an ErrorOutput, which skips fields 3 to 6.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if(ErrorCode != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(ErrorCode);
				}
				if(ErrorMessage != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(ErrorMessage);
				}
				if(UsernameError != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(UsernameError);
				}
				if(PasswordError != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(PasswordError);
				}
				if(EmailError != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(EmailError);
				}
				if(CaptchaError != null)
				{
					writer.WriteTag(6, WireType.LengthDelimited);
					writer.WriteString(CaptchaError);
				}
			}

			/// <summary>
			/// Any of the four field messages stays null when absent, and GetError copies them
			/// through as they are.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int tag;
				WireType wt;
				while(reader.ReadHeader(out tag, out wt))
				{

					switch(tag)
					{
						case 1:
						{
							if(wt == WireType.Varint)
								ErrorCode = reader.ReadInt32();
							else
								throw new ProtoErrors.WireTypeMismatchException(1, "ErrorCode");
							break;
						}
						case 2:
						{
							if(wt == WireType.LengthDelimited)
								ErrorMessage = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(2, "Message");
							break;
						}
						case 3:
						{
							if(wt == WireType.LengthDelimited)
								UsernameError = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(3, "UsernameError");
							break;
						}
						case 4:
						{
							if(wt == WireType.LengthDelimited)
								PasswordError = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(4, "PasswordError");
							break;
						}
						case 5:
						{
							if(wt == WireType.LengthDelimited)
								EmailError = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(5, "EmailError");
							break;
						}
						case 6:
						{
							if(wt == WireType.LengthDelimited)
								CaptchaError = reader.ReadString();
							else
								throw new ProtoErrors.WireTypeMismatchException(6, "CaptchaError");
							break;
						}
						default:
							reader.Skip(tag, wt);
							break;
					}
				}
			}

			#region Size Methods
			[NonSerialized]
			object cachedSizeId;
			[NonSerialized]
			int cachedSize;

			/// <summary>
			/// Each present field adds its tag and value size, mirroring Serialize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if(ErrorCode != 0)
					size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetInt32Size(ErrorCode);

				if(ErrorMessage != null)
					size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(ErrorMessage);

				if(UsernameError != null)
					size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(UsernameError);

				if(PasswordError != null)
					size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(PasswordError);

				if(EmailError != null)
					size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(EmailError);

				if(CaptchaError != null)
					size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetStringSize(CaptchaError);

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
			#endregion
			#endregion
		}

		/// <summary>
		/// Int-backed enum with explicit values 0 to 2; RespectClientSetting is 0, the default of
		/// an uninitialized field.
		/// </summary>
		public enum ConnectionSecurity : int
		{
			RespectClientSetting = 0,
			UseHttp = 1,
			UseHttps = 2,
		}

		/// <summary>
		/// The kind stored in Value.ValueType and sent as its int. The numbers are fixed on the
		/// wire, so existing members must keep their values.
		/// </summary>
		public enum ValueKind : int
		{
			String = 0,
			Int = 1,
			UInt = 2,
			Long = 3,
			Bool = 4,
			Float = 5,
			Double = 6,
			ByteArray = 7,
			DateTime = 8,
			Array = 9,
			Obj = 10,
		}
	}
}
