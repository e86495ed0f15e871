/*
 * Reads out-of-pocket types from JSON numbers or names and always writes them back as names.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;

namespace Dradanor.Mobile.App.Core.Helpers.Converters
{
    public class OutOfPocketTypeConverter : JsonConverter<OutOfPocketTypeEnum>
    {
        /// <summary>
        /// A number is cast to the enum directly. A string is parsed ignoring case and must name a
        /// defined member, so an unknown name or a numeric string for an undefined value throws
        /// JsonException.
        /// </summary>
        public override OutOfPocketTypeEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Number)
                return (OutOfPocketTypeEnum)reader.GetInt32();

            var value = reader.GetString();
            if (Enum.TryParse(value, true, out OutOfPocketTypeEnum result) && Enum.IsDefined(result))
                return result;

            throw new JsonException($"'{value}' is not a {nameof(OutOfPocketTypeEnum)}.");
        }

        public override void Write(Utf8JsonWriter writer, OutOfPocketTypeEnum value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString());
        }
    }
}
