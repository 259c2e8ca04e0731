global using Client.Components.General.Y_Grid;
