/*
 * Declares two internal exception types with the fixed messages "Data Error" and "Invalid
 * Parameter".
 */
using System;


namespace SevenZip
{
    class DataErrorException : ApplicationException
    {
        public DataErrorException() : base("Data Error") { }
    }

    class InvalidParamException : ApplicationException
    {
        public InvalidParamException() : base("Invalid Parameter") { }
    }
}
