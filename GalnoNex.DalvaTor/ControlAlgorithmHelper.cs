/*
 * Attaches a readable description to ControlAlgorithm members and reads it back by reflection.
 * GetDescription looks up the enum field whose name matches the value's ToString text. It returns
 * the Description of the first ControlAlgorithmDescription attribute on that field. Every value
 * passed in must be a named member carrying that attribute. An undefined or combined value finds
 * no member, and a member without the attribute yields an empty array, so the indexing throws.
 */
using System;

namespace GalnoNex.DalvaTor
{
  [Serializable()]
  public class ControlAlgorithmDescription : System.Attribute
  {
    public string Description;

    public ControlAlgorithmDescription(string description)
    {
      Description = description;
    }
  }

  /// <summary>
  /// Maintains value->description mappings for the types of control algorithms.
  /// </summary>
  public class ControlAlgorithmHelper
  {
    /// <summary>
    /// Gets the description of a control algorithm
    /// </summary>
    /// <param name="c">The ControlAlgorithm</param>
    /// <returns>The description as a readable block of text</returns>
    public static string GetDescription(ControlAlgorithm c)
    {
      //Determines the type of the c object
      Type type = c.GetType();

      //Using that type, we get the current member (in this case the passed object c)
      System.Reflection.MemberInfo[] memberInfo = type.GetMember(c.ToString());

      //Then we get the custom attributes for that member and look in the description.
      object[] customAttributes = (memberInfo[0].GetCustomAttributes(typeof(ControlAlgorithmDescription), false));

      // Since we are using ControlAlgorithmDescription as an attribute type, we know that any attributes returned must be of that type, therefore
      // we cast the returned value to ControlAlgorithmDescription just as a sanity check.
      return ((ControlAlgorithmDescription)customAttributes[0]).Description;
    }
  }
}
