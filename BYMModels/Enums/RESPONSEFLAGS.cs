/*
 * Response flag enum whose single member, SUCCESS with value 1, carries a Description attribute.
 */
using System.ComponentModel;

namespace BYMModels.Enums;

public enum RESPONSEFLAGS
{
    [Description("BASARILI")] SUCCESS = 1,
}
