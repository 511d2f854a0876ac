/*
 * Exception types for corrupt input data and invalid parameters, each with a fixed message.
 */
using System;

namespace SevenZip
{
	class DataErrorException : ApplicationException
	{
		public DataErrorException(): base("Data Error") {}
	}
	
	class InvalidParamException : ApplicationException
	{
		public InvalidParamException(): base("Invalid Parameter") {}
	}	
}
