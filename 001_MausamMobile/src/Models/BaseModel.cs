using SQLite;
using Prism.Mvvm;

namespace Mausam.Mobile.Models
{
    /// <summary>
    /// Base model.
    /// </summary>
    public abstract class BaseModel : BindableBase
    {}
}
