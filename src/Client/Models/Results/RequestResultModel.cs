using Client.Components.Utilities;
using System.Net;

namespace Client.Models.Results;

public class RequestResultModel<T>
{
    public HttpStatusCode Status { get; init; } = HttpStatusCode.NotFound;
    public QUAVINEXModels.Models.Results.ResultsModel<T> Response { get; init; }
    public DialogResult QuestionResult { get; set; }
    public bool FromCache { get; set; }
}
