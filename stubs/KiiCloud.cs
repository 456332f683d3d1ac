// Stand-in for Kii Cloud's SDK and its service (KiiCorp.Cloud.Storage): the service runs in-process
// and keeps its users and objects in kii.json under Application.persistentDataPath, so an account
// outlives a run as it would on the server. Every callback is called before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace KiiCorp.Cloud.Storage {
	public delegate void KiiUserCallback (KiiUser user, Exception exception);
	public delegate void KiiObjectCallback (KiiObject obj, Exception exception);
	public delegate void KiiQueryCallback<T> (KiiQueryResult<T> result, Exception exception);

	public class NetworkException : Exception {
	}

	public class ConflictException : Exception {
		public ConflictException (string message) : base (message) {
		}
	}

	class Service {
		public Dictionary<string, string[]> users = new Dictionary<string, string[]> (); // name: password, email, phone
		public Dictionary<string, Record> objects = new Dictionary<string, Record> (); // uri: the object
		public Dictionary<string, string> tokens = new Dictionary<string, string> (); // access token: user name
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static string FilePath => Path.Combine (Application.persistentDataPath, "kii.json");

		public static Service Load () => File.Exists (FilePath) ? JsonSerializer.Deserialize<Service> (File.ReadAllText (FilePath), options) : new Service ();

		public void Save () {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (this, options));
		}
	}

	class Record {
		public string owner, bucket;
		public Dictionary<string, JsonElement> fields;
	}

	public class KiiUser {
		string email, phone;

		public string Username { get; private set; }

		public static KiiUser CurrentUser { get; private set; }

		public static string AccessToken { get; private set; }

		public static Builder BuilderWithName (string name) => new Builder { user = new KiiUser { Username = name } };

		public class Builder {
			internal KiiUser user;

			public Builder SetEmail (string email) => WithEmail (email);

			public Builder SetGlobalPhone (string phone) => WithPhone (phone);

			public Builder WithEmail (string email) {
				user.email = email;
				return this;
			}

			public Builder WithPhone (string phone) {
				user.phone = phone;
				return this;
			}

			public KiiUser Build () => user;
		}

		public void Register (string password, KiiUserCallback callback) {
			Service service = Service.Load ();
			if (string.IsNullOrWhiteSpace (Username) || string.IsNullOrWhiteSpace (password) || email != null && !email.Contains ('@')) {
				callback (this, new ArgumentException ("Invalid name, password or email"));
			} else if (service.users.ContainsKey (Username)) {
				callback (this, new ConflictException ("User " + Username + " already exists"));
			} else {
				service.users [Username] = new [] { password, email, phone };
				service.Save ();
				callback (this, null);
			}
		}

		public static void LogIn (string name, string password, KiiUserCallback callback) {
			Service service = Service.Load ();
			if (!service.users.TryGetValue (name, out string[] account) || account [0] != password) {
				callback (null, new ArgumentException ("Wrong user name or password"));
				return;
			}
			string token = Guid.NewGuid ().ToString ("N");
			service.tokens [token] = name;
			service.Save ();
			LoginWithToken (token, callback);
		}

		public static void LoginWithToken (string token, KiiUserCallback callback) {
			if (!Service.Load ().tokens.TryGetValue (token, out string name)) {
				callback (null, new UnauthorizedAccessException ("Unknown access token"));
				return;
			}
			CurrentUser = new KiiUser { Username = name };
			AccessToken = token;
			callback (CurrentUser, null);
		}

		public void Refresh (KiiUserCallback callback) {
			bool known = Service.Load ().users.ContainsKey (Username);
			callback (this, known ? null : new KeyNotFoundException ("Unknown user " + Username));
		}

		public KiiBucket Bucket (string name) => new KiiBucket { owner = Username, name = name };
	}

	public class KiiBucket {
		internal string owner, name;

		public KiiObject NewKiiObject () => new KiiObject { owner = owner, bucket = name };

		// Gives the objects of this user's bucket that match the query.
		public void Query (KiiQuery query, KiiQueryCallback<KiiObject> callback) {
			KiiQueryResult<KiiObject> result = new KiiQueryResult<KiiObject> ();
			foreach (KeyValuePair<string, Record> entry in Service.Load ().objects) {
				Record record = entry.Value;
				if (record.owner == owner && record.bucket == name && query.clause (record.fields)) {
					result.Add (new KiiObject { Uri = new Uri (entry.Key), owner = owner, bucket = name, fields = record.fields });
				}
			}
			callback (result, null);
		}
	}

	public class KiiObject {
		internal string owner, bucket;
		internal Dictionary<string, JsonElement> fields = new Dictionary<string, JsonElement> ();

		public Uri Uri { get; internal set; }

		public object this [string key] {
			get => fields [key].GetString ();
			set => fields [key] = JsonSerializer.SerializeToElement (value);
		}

		// Fails on a field that holds no int: the service keeps each value's type.
		public int GetInt (string key) => fields [key].GetInt32 ();

		public static KiiObject CreateByUri (Uri uri) => new KiiObject { Uri = uri };

		public void Save (KiiObjectCallback callback) {
			Uri ??= new Uri ("kiicloud://buckets/" + bucket + "/objects/" + Guid.NewGuid ().ToString ("N"));
			Service service = Service.Load ();
			service.objects [Uri.ToString ()] = new Record { owner = owner, bucket = bucket, fields = fields };
			service.Save ();
			callback (this, null);
		}

		// Stores the fields at the object's Uri, in place of those there.
		public void SaveAllFields (bool overwrite, KiiObjectCallback callback) {
			// The overwrite argument is not read in this stub, so the stored fields are replaced
			// every time; in Kii Cloud's SDK, false makes the save fail when the object changed on
			// the server after it was read.
			Service service = Service.Load ();
			Record record = Stored (service, callback);
			if (record != null) {
				record.fields = fields;
				service.Save ();
				callback (this, null);
			}
		}

		public void Refresh (KiiObjectCallback callback) {
			Record record = Stored (Service.Load (), callback);
			if (record != null) {
				fields = record.fields;
				callback (this, null);
			}
		}

		// The record at the object's Uri; for an unknown Uri, the callback fails and it gives null.
		Record Stored (Service service, KiiObjectCallback callback) {
			if (!service.objects.TryGetValue (Uri.ToString (), out Record record)) {
				callback (this, new KeyNotFoundException ("No object at " + Uri));
			}
			return record;
		}
	}

	public class KiiQuery {
		internal Func<Dictionary<string, JsonElement>, bool> clause;

		public KiiQuery (KiiClause clause) {
			this.clause = clause.test;
		}
	}

	// Numbers compare as numbers and strings as text; a value of another type never matches.
	public class KiiClause {
		internal Func<Dictionary<string, JsonElement>, bool> test;

		public static KiiClause Equals (string key, object value) => Compare (key, value, order => order == 0);

		public static KiiClause GreaterThanOrEqual (string key, object value) => Compare (key, value, order => order >= 0);

		static KiiClause Compare (string key, object value, Func<int, bool> holds) {
			JsonElement given = JsonSerializer.SerializeToElement (value);
			return new KiiClause { test = fields => fields.TryGetValue (key, out JsonElement stored) && stored.ValueKind == given.ValueKind
				&& holds (given.ValueKind == JsonValueKind.Number ? stored.GetDouble ().CompareTo (given.GetDouble ()) : string.CompareOrdinal (stored.GetString (), given.GetString ())) };
		}
	}

	public class KiiQueryResult<T> : List<T> {
	}
}
