/// <summary>The kind of an explorer item; it picks the icon and the view.</summary>
public enum FileType {
    NONE, FILE, DIRECTORY, PROJECT, MUSIC, IMAGE, XML, JSON
}

/// <summary>An item in the explorer ie a project/directory/file.</summary>
public class ExplorerItem {

    protected FileType _ftype;
    protected string _path;

    public virtual FileType Ftype {
        get { return _ftype; }
        set { _ftype = value; }
    }

    public virtual string Path {
        get { return _path; }
        set { _path = value; }
    }

    /// <summary>
    /// A plain item starts as FileType.NONE; subclasses overwrite the type.
    /// </summary>
    public ExplorerItem(string apath) {

        Ftype = FileType.NONE;
        Path = apath;
    }
}

public class Project : ExplorerItem {

    /// <summary>
    /// The base constructor already stores the path, so only the PROJECT type adds anything here.
    /// </summary>
    public Project(string apath) : base(apath) {

        Ftype = FileType.PROJECT;
        Path = apath;
    }
}
