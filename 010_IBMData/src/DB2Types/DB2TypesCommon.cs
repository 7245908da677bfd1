/*
 * Declares enums for rounding modes, decimal encodings and data-retrieval modes, plus an interface
 * for types that can report a null value.
 */
namespace IBM.Data.DB2Types 
{
	public enum DB2RoundingMode
	{
		HalfEven = 0,
		HalfUp = 1,
		Down = 2,
		Ceiling = 3,
		Floor = 4
	}

    enum DecimalType
	{
		Packed	= 1,
		Zoned	= 2,
		Zoned2	= 3,
	}

	enum GetFunctions 
	{
		None = 0,
		Streaming = 1,
		NonStreaming = 2,
		GetBytes = 3,
		GetString = 4,
		GetXmlReader = 5,
	}

	//
	// Interface: INullable
	//	
	public interface INullable 
	{
		bool IsNull
		{
			get;
		}
	}
}
