namespace Client.Components.InputGroups
{
    public class BYMSelectBoxInput<TModel> : QUAVINEXSelectBoxInput<TModel>
    {
    }
}
