/*
 * Two document states, Draft and InProgress, backed by the values 0 and 1.
 */
namespace BYMModels.Enums;

public enum DocumentStatusEnum
{
    Draft = 0,
    InProgress = 1,
}
