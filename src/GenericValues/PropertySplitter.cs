namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
  using System;
  using Siemens.ProcessHistorian.Common.Data.Interfaces;

  /// <summary>
  /// Delegate for composing a single property of hmi logged alarm state object from generic values
  /// </summary>
  /// <typeparam name="T">Type of object to compose from generic values properties</typeparam>
  /// <param name="obj">Object form which to take property</param>
  /// <param name="genericValue">Generic value to compose</param>
  public delegate void ComposerDelegate<T>(T obj, IGenericValue genericValue);

  /// <summary>
  /// This class defines the delegates and index for splitting a single property from the object.
  /// </summary>
  /// <typeparam name="T">Type of object to split</typeparam>
  public class PropertySplitter<T>
  {
    /// <summary>
    /// The index of the property this splitter handles
    /// </summary>
    internal int PropertyIndex { get; private set; }
    /// <summary>
    /// The delegate to use for splitting the property from the object
    /// </summary>
    internal SplitterDelegate<T> Splitter { get; private set; }
    /// <summary>
    /// The delegate to use for composing the property to the object
    /// </summary>
    internal ComposerDelegate<T> Composer { get; private set; }

    /// <summary>
    /// Creates the spliter definition
    /// </summary>
    /// <param name="propertyIndex">index of the property this splitter handles</param>
    /// <param name="splitter">Delegate to use for splitting the property from the object</param>
    /// <param name="composer">Delegate to use for composing the property to the object</param>
    public PropertySplitter(int propertyIndex, SplitterDelegate<T> splitter, ComposerDelegate<T> composer)
    {
      // Both delegates are required. The object splitter calls them without null checks on every
      // split and compose.
      if (splitter == null)
      {
        throw new ArgumentNullException("splitter");
      }

      if (composer == null)
      {
        throw new ArgumentNullException("composer");
      }

      // The index also becomes the dictionary key in the object splitter and the Index0 of each
      // split value, so it must be unique per object type.
      PropertyIndex = propertyIndex;
      Splitter = splitter;
      Composer = composer;
    }
  }
}
