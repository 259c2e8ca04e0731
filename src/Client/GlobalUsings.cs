global using Client.Components.General.Y_Grid;
global using Client.Components.InputGroups;
global using Client.Components;
// Models that some screen fragments name from QUAVINEXModels and others from BYMModels: one type.
global using VerilenTeklifDetayResultModel = BYMModels.Models.Api.VerilenTeklifDetayResultModel;
