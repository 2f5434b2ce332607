namespace IXRANEX.Lab
{
    /// <summary>
    /// Controls whether an image source may be reloaded and whether the user is asked first.
    /// </summary>
    public enum ImageReloadOption
    {
        NoReload, //Image source cannot be reloaded
        AskUser,  //Image source can be reloaded, but user should be asked to verify
        Auto, //Image source can be reloaded
    }
}
