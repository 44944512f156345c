namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// The action catalog the application registers on demand; no module asks it anything yet.
    /// </summary>
    public interface IActionCatalogService
    {
    }

    /// <summary>
    /// The entity translator the application registers on demand; no module asks it anything yet.
    /// </summary>
    public interface IEntityTranslatorService
    {
    }
}
