using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    public class CreateFavoriteDialogPresenter : Presenter<ICreateFavoriteDialog>
    {
        private IShellService _shellService;
        private List<string> _favNames = new List<string>();

        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        public override void OnCloseView()
        {
            base.CloseView();
        }

        public void Cancel()
        {
            base.CloseView();
        }
        public void Save(string Text)
        {
            _shellService.FavoriteManager.SaveFavorite(Text);
        }
        /// <summary>
        /// Accepts a name only if it is not blank, contains no character invalid in file names, and
        /// differs from every existing favorite ignoring case and the blanks around it, as it is
        /// saved trimmed. For example, " Plant A" is rejected when "plant a" already exists.
        /// </summary>
        public bool CanAcceptName(string Text)
        {
            if ((!_favNames.Contains(Text.Trim().ToLowerInvariant())) &&
                (Text.Trim() != string.Empty) &&
                (Text.IndexOfAny(Path.GetInvalidFileNameChars()) == -1))

                return true;
            else
                return false;
        }
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [ServiceDependency]
        public IShellService shellService
        {
            // Existing names are lower-cased and cached once, when the service is injected.
            set
            {
                _shellService = value;
                foreach (string fav in _shellService.FavoriteManager.FavoriteNames)
                {
                    _favNames.Add(fav.ToLowerInvariant());
                }
            }
        }

    }

}
