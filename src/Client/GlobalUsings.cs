global using Client.Components.General.Y_Grid;
global using Client.Components.InputGroups;
global using Client.Components;
