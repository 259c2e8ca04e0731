/*
 * Declares QUAVINEXGrpcService as a static class in the QUAVINEXModels.Service namespace; it has
 * no members.
 */
namespace QUAVINEXModels.Service;

public static class QUAVINEXGrpcService
{
}
