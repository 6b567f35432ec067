/// <summary>
/// The settings of one package module as the store data gives them; its "Type" picks the module.
/// </summary>
public interface IModuleDataObject {
}
