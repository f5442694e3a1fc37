/*
 * Attribute carrying a single string, fixed by its constructor and read back through Value.
 */
using System;

namespace MetadataAttributes
{
  internal class StringValueAttribute : Attribute
  {
    private string mValue;

    public StringValueAttribute(string value)
    {
      mValue = value;
    }

    public string Value
    {
      get { return mValue; }
    }
  }
}
