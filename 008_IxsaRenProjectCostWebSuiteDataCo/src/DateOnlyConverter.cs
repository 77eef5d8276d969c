/*
 * Json.NET converter that reads and writes DateTime values as dates only. The ISO base class does
 * the parsing and formatting with a yyyy-MM-dd pattern, and both directions drop the time of day.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	using System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;

	public class DateOnlyConverter : IsoDateTimeConverter
	{
		public DateOnlyConverter()
		{
			DateTimeFormat = "yyyy-MM-dd";
		}

		public override object ReadJson( JsonReader reader , Type objectType , object existingValue , JsonSerializer serializer )
		{
			object value = base.ReadJson( reader , objectType , existingValue , serializer );

			// Any result that is not a DateTime, such as null, is returned unchanged.
			return value is DateTime dateTimeValue ? dateTimeValue.Date : value;
		}

		public override void WriteJson( JsonWriter writer , object value , JsonSerializer serializer )
		{
			if( value is DateTime dateTimeValue )
			{
				base.WriteJson( writer , dateTimeValue.Date , serializer );
			}
			else
			{
				base.WriteJson( writer , value , serializer );
			}
		}
	}
}
