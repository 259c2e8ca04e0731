/*
 * Carries an API call's outcome: its status and result body, together with a dialog answer and a
 * cache flag.
 */
using Client.Components.Utilities;
using Microsoft.AspNetCore.Mvc;
using System.Net;

namespace Client.Models.Results;

public class RequestResultModel<T>
{
    /// <summary>
    /// An unset status reads as NotFound. With no Response, ErrorResult then has Status 404 and
    /// Title "404 NotFound".
    /// </summary>
    public HttpStatusCode Status { get; init; } = HttpStatusCode.NotFound;
    public QUAVINEXModels.Models.Results.ResultsModel<T> Response { get; init; }
    public DialogResult QuestionResult { get; set; }
    public bool FromCache { get; set; }

    /// <summary>
    /// The problem the server reported with a failed call. When the call carried none, it is
    /// made from the status and the server's message.
    /// </summary>
    public ProblemDetails ErrorResult
    {
        get => errorResult ?? new ProblemDetails
        {
            Status = (int)Status,
            Title = Response?.MESAJ ?? $"{(int)Status} {Status}"
        };
        init => errorResult = value;
    }
    private readonly ProblemDetails errorResult;
}
