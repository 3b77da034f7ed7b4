/*
 * Builds two shared ImageLists: 16×16 icons and 83×55 pictures. They are filled first from the
 * embedded image resources and then from image files in the images folder. Resource entries are
 * keyed by their upper-cased resource name, so lookups by name work only for resource images.
 * Files are added without keys and are reached only by index. The Get methods return a fallback
 * image and log a message when a name is missing. TreeviewImageList and FlagImageList build
 * fixed-order lists on first use. Folder resolves and creates the application's data directories
 * under a per-user base path.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

using talvaRel.BLL;

namespace Globals
{
    public static class Images
    {
        static ImageList _icons = null;
        static ImageList _images = null;
        /// <summary>
        /// Read once when the class initializes, so later changes to Folder.Image are not seen
        /// here; it is "" if Folder.GetPath failed.
        /// </summary>
        static string path = Folder.Image;

        /// <summary>
        /// Appends every .ico file to the icon list and every jpg, bmp, png and gif file to the
        /// picture list, in that extension order. Any exception, such as an unreadable file, is
        /// logged and stops the remaining files from loading.
        /// </summary>
        static void loadFromFiles()
        {
            try
            {
                // A missing or blank images folder is skipped silently; the resource images stay
                // available.
                if (string.IsNullOrWhiteSpace(path) == false &&
                    Directory.Exists(path))
                {
                    if (_icons == null)
                    {
                        _icons = new ImageList();
                        _icons.ImageSize = new Size(16, 16);
                    }

                    foreach (string filename in Directory.GetFiles(path, "*.ico"))
                        _icons.Images.Add(new Icon(filename));

                    if (_images == null)
                    {
                        _images = new ImageList();
                        _images.ImageSize = new Size(83, 55);
                    }

                    foreach (string type in new String[] { "*.jpg", "*.bmp", "*.png", "*.gif" })
                        foreach (string filename in Directory.GetFiles(path, type))
                            _images.Images.Add(Image.FromFile(filename));
                }
            }
            catch (Exception ex) { Message.Log(ex); }
        }
        
        /// <summary>
        /// Kept after loading so GetIcon can read icons straight from the resources without going
        /// through the ImageLists.
        /// </summary>
        private static ResourceSet _resourceSet = null;

        /// <summary>
        /// The numeric values 0–8 match the order in which TreeviewImageList adds its images.
        /// </summary>
        public enum TreeviewImageIndex { Folder, Favorite, System, Function, Variable, Logic, Mql, Drawing, iExpert }
        static ImageList _treeViewImages = null;
        
        static ImageList _flagImages = null;

        /// <summary>
        /// Each Icon resource goes into the icon list. Each Bitmap resource goes into the picture
        /// list and also, flipped horizontally and converted to an icon, into the icon list under
        /// the same upper-cased key. That lets Get find a bitmap by name in either list.
        /// </summary>
        static void loadFromResources()
        {
            try
            {
                if (_icons == null)
                {
                    _icons = new ImageList();
                    _icons.ImageSize = new Size(16, 16);
                }
                if (_images == null)
                {
                    _images = new ImageList();
                    _images.ImageSize = new Size(83, 55);
                }

                // Uses the invariant culture with createIfNotExists true and tryParents false, so
                // only the neutral resources are read.
                _resourceSet = talvaRel.Resources.Images.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
                if (_resourceSet != null)
                {
                    foreach (DictionaryEntry de in _resourceSet)
                    {
                        if (de.Value is Icon)
                        {
                            Icon icon = de.Value as Icon;
                            _icons.Images.Add(de.Key.ToString().ToUpper(), icon);
                        }
                        else if (de.Value is System.Drawing.Bitmap)
                        {
                            Bitmap bmp = de.Value as Bitmap;
                            _images.Images.Add(de.Key.ToString().ToUpper(), (Image)bmp);

                            // The flip changes the bitmap object before it is turned into an icon
                            // handle.
                            bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            Icon icon = Icon.FromHandle(bmp.GetHicon());
                            _icons.Images.Add(de.Key.ToString().ToUpper(), icon);
                        }
                    }
                }
            }
            catch (Exception ex) { Message.Log(ex); }
        }

        /// <summary>
        /// Always loads again, appending to lists that already exist, while AllIcons and AllImages
        /// load only when a list is still null.
        /// </summary>
        public static void Load()
        {
            load();
        }
        
        private static void load()
        {
            // Resources go first, so when resource images exist the lists' index 0 comes from
            // them; the Get fallbacks rely on index 0.
            loadFromResources();
            loadFromFiles();
        }

        // Get all icons
        public static ImageList AllIcons
        {
            get
            {
                // Either list being null triggers a full load, which fills both lists.
                if (_icons == null || _images == null)
                    load();

                return _icons;
            }
        }

        // Get all images
        public static ImageList AllImages
        {
            get
            {
                if (_icons == null || _images == null)
                    load();

                return _images;
            }
        }

        // Get Icon
        public static ImageList Get(string[] icons)
        {
            // Returns a new list with one image per requested name, in request order, so indexes
            // in the result match positions in the icons array.
            ImageList retVal = new ImageList();

            try
            {
                foreach (string name in icons)
                {
                    // Unlike Get(string), the name is used as given and not upper-cased before the
                    // key check.
                    if (AllIcons.Images.ContainsKey(name) == true)
                        retVal.Images.Add(AllIcons.Images[name]);
                    else
                    {
                        // A missing name takes the "earth" image, which itself falls back to icon
                        // 0 if absent, so the result always keeps one entry per name unless an
                        // exception stops the loop.
                        retVal.Images.Add(Images.Get("earth"));
                        Message.Log("(Get[]) icon not found:" + name);
                    }
                }
            }
            catch (Exception ex) { Message.Log(ex); }

            return retVal;
        }

        // Get Icon
        public static Image Get(string icon)
        {
            Image img = null;

            try
            {
                // Icons are searched before pictures, so a bitmap resource resolves to its flipped
                // icon copy.
                if (AllIcons.Images.ContainsKey(icon.ToUpper()))
                    img = AllIcons.Images[icon];

                if (img == null && AllImages.Images.ContainsKey(icon.ToUpper()))
                    img = AllImages.Images[icon];

                if (img == null)
                {
                    Message.Log("(Get) icon not found:" + icon);
                    // An empty icon list makes this index throw; the catch logs it and null is
                    // returned.
                    return AllIcons.Images[0];
                }
            }
            catch (Exception ex) { Message.Log(ex); }

            return img;
        }

        // Get Pict
        public static Image GetImage(string icon)
        {
            Image img = null;

            try
            {
                // Searches only the picture list, with the name as given.
                if (AllImages.Images.ContainsKey(icon))
                    img = AllImages.Images[icon];

                if (img == null)
                {
                    Message.Log("(GetImage) icon not found:" + icon);
                    return AllImages.Images[0];
                }
            }
            catch (Exception ex) { Message.Log(ex); }

            return img;
        }

        // Get Pict
        public static Icon GetIcon(string name)
        {
            Icon icon = null;

            try
            {
                // Reads the resource set directly and does not trigger loading, so it returns null
                // until Load or one of the list properties has run.
                if (_resourceSet != null && (_resourceSet.GetObject(name) as Icon) == null)
                {
                    Message.Log("(GetIcon) icon not found:" + name);
                    return _resourceSet.GetObject("earth") as Icon;
                }
                if (_resourceSet != null)
                    icon = _resourceSet.GetObject(name) as Icon;
            }
            catch (Exception ex) { Message.Log(ex); }

            return icon;
        }

        public static ImageList TreeviewImageList
        {
            get
            {
                // Built once from Get, so any missing name takes Get's fallback and the nine
                // positions still line up with TreeviewImageIndex.
                if (_treeViewImages == null)
                {
                    _treeViewImages = new ImageList();
                    _treeViewImages.Images.Add(Get("folder"));      // 0
                    _treeViewImages.Images.Add(Get("favorite"));    // 1
                    _treeViewImages.Images.Add(Get("system"));      // 2
                    _treeViewImages.Images.Add(Get("function"));    // 3
                    _treeViewImages.Images.Add(Get("variable"));    // 4
                    _treeViewImages.Images.Add(Get("logic"));       // 5
                    _treeViewImages.Images.Add(Get("mql"));         // 6
                    _treeViewImages.Images.Add(Get("drawing"));      // 7
                    // Position 8, matching TreeviewImageIndex.iExpert.
                    _treeViewImages.Images.Add(Get("iexpert"));
                }

                return _treeViewImages;
            }
        }

        public static ImageList FlagImageList
        {
            get
            {
                // Holds one 31×20 flag per language, in the order Language.GetAll returns them, so
                // a language's position in that list is its image index.
                if (_flagImages == null)
                {
                    _flagImages = new ImageList();
                    _flagImages.ImageSize = new Size(31, 20);

                    foreach (dtoLanguage lang in new talvaRel.BLL.Language().GetAll())
                        _flagImages.Images.Add(Get(lang.Icon));
                }

                return _flagImages;
            }
        }
    }

    /// <summary>
    /// Each static path is computed once, in declaration order, when the class initializes.
    /// Computing a path also creates its directory.
    /// </summary>
    public static class Folder
    {
        public static string Compiler = GetPath("tools");
        public static string Image = GetPath("images");
        public static string Log = GetPath("logs");
        public static string Elements = GetPath("elements");
        public static string Help = GetPath("help");
        public static string Tools = GetPath("tools");
        /// <summary>
        /// DatabaseFolder is evaluated here at initialization, so these three fields share one path
        /// string and the folder is created then.
        /// </summary>
        public static string SqlPlatform = DatabaseFolder;
        public static string SqlConfiguration = DatabaseFolder;
        public static string SqlLangauage = DatabaseFolder;
        public static string Translations = GetPath("translations");

        /// <summary>
        /// Recomputed and checked on every read; the folder is recreated if it was deleted.
        /// </summary>
        public static string DatabaseFolder
        {
            get {
                string path = System.IO.Path.Combine(Base, "database");
                if (Directory.Exists(path) == false)
                    Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string Logfile(string name)
        {
            // Example: Logfile("app") gives <Log>\app.txt.
            return System.IO.Path.Combine(Log, name + ".txt");
        }

        private static string m_helpfile = "";
        public static string HelpFile
        {
            get
            {
                // Caches the first .chm file found; while none exists the value stays "" and the
                // folder is scanned again on the next read.
                if (string.IsNullOrWhiteSpace(m_helpfile))
                {
                    string[] paths = System.IO.Directory.GetFiles(Folder.Help, "*.chm");
                    if (paths.Count() > 0) m_helpfile = paths[0];
                }
                return m_helpfile;
            }
        }

        private static string GetPath(string path)
        {
            return GetPath(new string[] { path });
        }
        
        private static string GetPath(string [] paths)
        {
            try
            {
                // Path.Combine over the array joins the parts in order; for example { "images" }
                // gives <Base>\images.
                string path = System.IO.Path.Combine(Base, System.IO.Path.Combine(paths));
                if (Directory.Exists(path) == false)
                    Directory.CreateDirectory(path);
                return path;
            }
            catch (Exception ex) { Message.Log(ex); }
            // A failure to build or create the path is logged and yields "", which callers receive
            // as the folder value.
            return "";
        }

        private static string _base = "";
        public static string Base
        {
            get
            {
                // Example: with TargetLanguage "MT4" the base is
                // <LocalApplicationData>\iExpertAdvisor\MT4. It is read once and cached, so a
                // later change to TargetLanguage does not move it.
                if (String.IsNullOrEmpty(_base))
                    _base = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "iExpertAdvisor", Text.TargetLanguage);
                return _base;
            }
        }
    }

    /// <summary>
    /// Plain data record with public fields and no behavior.
    /// </summary>
    public class LogMessage
    {
        public MessageType Type;
        public string Message;
        public string Source;
    }

    /// <summary>
    /// Process-wide switches with no logic of their own; other code sets and reads them.
    /// </summary>
    public static class Flags
    {
        public static bool ConfirmClose = true;
        public static bool CloseAllMode = false;
    }
}
