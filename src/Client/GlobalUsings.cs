global using Client.Components.General.Y_Grid;
global using Client.Components.InputGroups;
global using Client.Components;
// Models that some screen fragments name from QUAVINEXModels and others from BYMModels: one type
// (the BYMModels ones add nothing to the QUAVINEXModels ones).
global using VerilenTeklifDetayResultModel = BYMModels.Models.Api.VerilenTeklifDetayResultModel;
global using AlisFaturasiDetayModel = QUAVINEXModels.Models.Api.AlisFaturasiDetayModel;
global using BelgeKilitModel = QUAVINEXModels.Models.Api.BelgeKilitModel;
global using CariListModel = QUAVINEXModels.Models.Api.CariListModel;
global using DovizResultModel = QUAVINEXModels.Models.Api.DovizResultModel;
global using FListemModel = QUAVINEXModels.Models.Api.FListemModel;
global using FaturaKalemFiyatGetirModel = QUAVINEXModels.Models.Api.FaturaKalemFiyatGetirModel;
global using FiltreModel = QUAVINEXModels.Models.Api.FiltreModel;
global using MaxIdModel = QUAVINEXModels.Models.Api.MaxIdModel;
global using ProsesFormTanimlariModel = QUAVINEXModels.Models.Api.ProsesFormTanimlariModel;
global using ReceteDetModel = QUAVINEXModels.Models.Api.ReceteDetModel;
global using SubeModel = QUAVINEXModels.Models.Api.SubeModel;
global using TevkifatModel = QUAVINEXModels.Models.Api.TevkifatModel;
global using UretimEmriMamulModel = QUAVINEXModels.Models.Api.UretimEmriMamulModel;
global using UretimEmriModel = QUAVINEXModels.Models.Api.UretimEmriModel;
global using UretimEmriRotaYonetimiModel = QUAVINEXModels.Models.Api.UretimEmriRotaYonetimiModel;
global using UretimProsesFormAlanModel = QUAVINEXModels.Models.Api.UretimProsesFormAlanModel;
global using UretimProsesFormModel = QUAVINEXModels.Models.Api.UretimProsesFormModel;
global using ZorunluAlanlarModel = QUAVINEXModels.Models.Api.ZorunluAlanlarModel;
global using TeklifDurumModel = QUAVINEXModels.Models.Api.TeklifDurumModel;
global using NumaratorGetModel = QUAVINEXModels.Models.Api.NumaratorGetModel;
