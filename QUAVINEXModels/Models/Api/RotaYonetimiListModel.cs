/*
 * Declares a model type with no members, so its instances carry no data.
 */
namespace QUAVINEXModels.Models.Api;

public class RotaYonetimiListModel
{
}
