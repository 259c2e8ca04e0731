/*
 * Empty subclass exposing QuavinexTreeContent under the Client.Components.General namespace.
 */
namespace Client.Components.General
{
    public class BymTreeContent : QuavinexTreeContent
    {
    }
}
