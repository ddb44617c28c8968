namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  ///   Represents an exception that can occur when reading data from a DvsDataStream,
  ///   that is, if the data in the stream is not the data that was expected, or if it did not match the expected schema.
  /// </summary>
  [Serializable]
  public class DataReadIncompleteException : Exception
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="DataReadIncompleteException" /> class.
    /// </summary>
    public DataReadIncompleteException()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DataReadIncompleteException" /> class,
    ///   with a specific message that describes the current exception.
    /// </summary>
    /// <param name="message">
    ///   A message that describes the current exception.
    /// </param>
    public DataReadIncompleteException(string message)
      : base(message)
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DataReadIncompleteException" /> class,
    ///   with a specific message that describes the current exception,
    ///   and a reference to the inner exception that was the root cause of this exception.
    /// </summary>
    /// <param name="message">
    ///   A message that describes the current exception.
    /// </param>
    /// <param name="innerException">
    ///   The exception that is the cause of this exception.
    /// </param>
    public DataReadIncompleteException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataReadIncompleteException" /> class with serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> object containing serialized property values.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> providing information on the sender and recipient of the serialized data.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// If <paramref name="info" /> is <c>null</c> (nothing in Visual Basic).
    /// </exception>
    /// <exception cref="SerializationException">
    /// If the class name is <c>null</c> (<c>Nothing</c> in Visual Basic)
    /// or <see cref="P:System.Exception.HResult" /> is zero (0).
    /// </exception>
    protected DataReadIncompleteException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
