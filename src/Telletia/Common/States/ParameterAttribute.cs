/*
 * Declares an attribute with no members, usable only as a marker.
 */
using System;

namespace Telletia.Common.States {
  public class ParameterAttribute : Attribute {
  }
}
