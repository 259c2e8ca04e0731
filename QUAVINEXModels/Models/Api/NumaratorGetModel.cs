/*
 * Result pairing a nullable id with numara held as a string.
 */
namespace QUAVINEXModels.Models.Api;

public class NumaratorGetModel
{
    public int? id { get; set; }
    public string numara { get; set; }
}
