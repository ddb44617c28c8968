namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
  using System.Collections.Generic;
  using System.Linq;
  using Siemens.ProcessHistorian.Common.Data.Interfaces;

  /// <summary>
  /// Delegate for splitting a single property of hmi logged alarm state object to generic values
  /// </summary>
  /// <typeparam name="TSource">Type of object to split to generic values</typeparam>
  /// <param name="obj">Object form which to take property</param>
  /// <param name="genericValue">Generic value to fill</param>
  public delegate void SplitterDelegate<in TSource>(TSource obj, IGenericValue genericValue);

  /// <summary>
  /// This class handles splitting and composing of the different properties of any class
  /// </summary>
  /// <typeparam name="T">Type of class to handle</typeparam>
  public abstract class ObjectSplitter<T>
  {
    #region Member

    /// <summary>
    /// Keyed by property index. Compose resolves each incoming value's Index0 through this map.
    /// </summary>
    private readonly Dictionary<int, PropertySplitter<T>> _Splitters;

    #endregion

    /// <summary>
    /// This constructs a new object splitter for object of type <see cref="T"/>.
    /// </summary>
    /// <param name="propertySplitters">array of containing a splitter definition for each property</param>
    protected ObjectSplitter(PropertySplitter<T>[] propertySplitters)
    {
      if (propertySplitters == null)
      {
        throw new System.ArgumentNullException(nameof(propertySplitters));
      }

      // ToDictionary throws ArgumentException if two splitters share a property index, so
      // duplicates fail at construction.
      _Splitters = propertySplitters.ToDictionary(e => e.PropertyIndex);
    }

    /// <summary>
    /// Splits an object in generic values
    /// </summary>
    /// <param name="source">Instance of type <see cref="T"/> to split</param>
    /// <returns>List of generic values containing all properties as generic values</returns>
    public IGenericValue[] Split(T source)
    {
      // Produces one generic value per registered splitter. Output order follows dictionary
      // enumeration, not property index, so callers must match values by Index0 rather than
      // position.
      return _Splitters.Values
                       .Select(
                               e =>
                               {
                                 var result = CreateNewGenericValue(source);
                                 e.Splitter(source, result);
                                 // Set after the splitter runs, so a splitter that writes Index0
                                 // is overwritten with the registered index.
                                 result.Index0 = e.PropertyIndex;
                                 return result;
                               })
                       .ToArray();
    }

    /// <summary>
    /// compose a generic class (<see cref="T"/>) from an array of generic values
    /// </summary>
    /// <param name="genericValues">Array of generic values containing all properties necessary for the class</param>
    /// <returns>new instance of class (<see cref="T"/>)</returns>
    public T Compose(IGenericValue[] genericValues)
    {
      var result = CreateNewObject();

      // Values are grouped by Index0. Indexes with no splitter make the dictionary lookup below
      // throw KeyNotFoundException.
      foreach (var group in genericValues.ToLookup(e => e.Index0))
      {
        var groupItems = group.ToArray();
        // Only an index that occurs exactly once is composed. If an index occurs twice or more,
        // that property keeps whatever CreateNewObject set.
        if (groupItems.Length <= 1)
        {
          _Splitters[group.Key].Composer(result, groupItems[0]);
        }
      }

      return result;
    }

    /// <summary>
    /// Creates a new generic value.
    /// </summary>
    protected abstract IGenericValue CreateNewGenericValue(T source);

    /// <summary>
    /// Creates a new empty object.
    /// </summary>
    protected abstract T CreateNewObject();
  }
}
