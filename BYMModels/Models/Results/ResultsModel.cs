/*
 * Empty subclass that reuses QUAVINEXModels ResultsModel<T> under the BYMModels namespace.
 */
namespace BYMModels.Models.Results;

public class ResultsModel<T> : QUAVINEXModels.Models.Results.ResultsModel<T>
{
}
