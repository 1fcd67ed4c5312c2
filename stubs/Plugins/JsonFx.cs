// Small working replacement of JsonFx (third-party JSON library): JsonReader.Deserialize<T> handed on to
// System.Text.Json, public fields included, names matched as written.
using System.Text.Json;

namespace JsonFx.Json {
	public static class JsonReader {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true
		};

		public static T Deserialize<T> (string value) {
			return JsonSerializer.Deserialize<T> (value, options);
		}
	}
}
