/*
 * Holds a connection name and port number as one selectable target, whose text form is its name.
 */
namespace GalnoNex.DalvaTor
{
  /// <summary>
  /// A possible connection target.
  /// </summary>
  internal struct port_holder
  {
    /// <summary>
    /// The connection name, e.g. "COM 4"
    /// </summary>
    public string Name;

    /// <summary>
    /// The connection target port number, e.g. 4
    /// </summary>
    public int Port;

    public override string ToString()
    {
      // Replaces a null name with an empty string, so the text form is never null.
      if (Name == null)
        Name = "";
      return Name;
    }
  }
}
