/*
 * Declares CommonEnumTypes as a static class with no members, so it cannot be instantiated and
 * offers nothing to call.
 */
namespace QUAVINEXModels.Types;

public static class CommonEnumTypes
{
}
