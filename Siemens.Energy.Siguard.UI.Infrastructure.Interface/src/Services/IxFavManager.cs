/*
 * Contract for a favorites store. It takes a path and saves, loads, deletes and renames favorites
 * by name. It reports the selected name and all names, accepts serializers for the views' data,
 * and gives a control's smart-part id and type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// Saves and restores favorites (window layouts with the views' data).
    /// </summary>
    public interface IxFavManager : IDisposable
    {
        void SetFavoritePath(String Path);
        void SaveFavorite(string FavoriteName);
        void SaveDefaultFavorite();
        void LoadFavorite(string FavoriteName);
        void DeleteFavorite(string FavoriteName);
        void RenameFavorite(string FavoriteName, string NewFavoriteName);
        string SelectedFavoriteName { get; }
        IEnumerable<string> FavoriteNames { get; }
        void RegisterFavSerializer(IxFavSerializer favSerializer);
        Int32 GetIdOfSmartPart(Control c);
        String GetTypeOfSmartPart(Control c);
    }
}
