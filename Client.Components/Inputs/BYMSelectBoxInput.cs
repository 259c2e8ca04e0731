namespace Client.Components.InputGroups
{
    // Eski adıyla seçim kutusu girdisi.
    public class BYMSelectBoxInput<TModel> : QUAVINEXSelectBoxInput<TModel>
    {
    }
}
