/*
 * Answer of a yes/no dialog, where None stands for every other answer.
 */
namespace BYMModels.Enums;

public enum MessageBoxResult
{
    None = 0,
    Yes = 1,
    No = 2,
}
