/*
 * Describes an image together with its location, title, ranking and lists of keywords, categories,
 * place names and pictured people. Those lists only grow through the Add methods and are read back
 * through lazy iterators. The full image path is fetched on first access through
 * RetrieveImageDelegate, using ImageId, and then cached.
 */
using com.mivenia.family.businessobjects.location;
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.image
{
    public class LocatedImage
    {
        #region delegates and events

        /// <summary>
        /// This must be set before ImagePath is first read, because the getter calls it without
        /// checking for null.
        /// </summary>
        public GetImageDelegate RetrieveImageDelegate { get; set; }

        public delegate string GetImageDelegate(uint id);
        #endregion



        #region dynamic added image properties

        /// <summary>
        /// The lists only grow: the Add methods append without removing duplicates, and nothing
        /// here removes entries.
        /// </summary>
        private readonly List<string> _keyWords = new List<string>();
        private readonly List<string> _categories = new List<string>();
        private readonly List<string> _locationNames = new List<string>();
        private readonly List<PersonName> _picturedPersonNames = new List<PersonName>();

        #endregion

        #region add properties

        public void AddKeyWord(string keyword)
        {
            _keyWords.Add(keyword);
        }

        public void AddCategory(string category)
        {
            _categories.Add(category);
        }

        public void AddLocationName(string location)
        {
            _locationNames.Add(location);
        }

        public void AddPersonName(string preName, string lastName)
        {
            _picturedPersonNames.Add(new PersonName(preName, lastName));
        }

        #endregion
        #region properties

        /// <summary>
        /// Uses yield return so that callers get a read-only sequence instead of the list itself.
        /// Calling an Add method while a caller is still looping over this sequence makes List's
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerable<string> Keywords
        {
            get
            {
                foreach (var keyWord in _keyWords)
                {
                    yield return keyWord;
                }
            }
        }

        public IEnumerable<string> Categories
        {
            get
            {
                foreach (string category in _categories)
                {
                    yield return category;
                }
                
            }
        }

        public IEnumerable<string> LocationNames
        {
            get
            {
                foreach (var locationName in _locationNames)
                {
                    yield return locationName;
                }
                
            }
        }

        public IEnumerable<PersonName> PicturedPersonNames
        {
            get
            {
                foreach (var personName in _picturedPersonNames)
                {
                    yield return personName;
                }
                
            }
        }

        public string Id { get; set; }

        /// <summary>
        /// Mivenia file system id
        /// </summary>
        public uint ImageId { get; set; }

        public string Title { get; set; }
        public string Description { get; set; }
        public GeoCoordinate Coordinate { get; set; }

        public string ThumbnailPath { get; set; }
        private string _imagePath;
        /// <summary>
        /// Read-only path that is resolved lazily. The first read with an empty cache asks the
        /// delegate for ImageId and stores the answer.
        /// </summary>
        public string ImagePath
        {
            get
            {
            
                // If the delegate returns null or empty, nothing is cached and the delegate is
                // called again on the next read.
                if (string.IsNullOrEmpty(_imagePath))
                {
                    _imagePath = RetrieveImageDelegate(ImageId);
                }
                return _imagePath;
            }
        }

        public int Ranking { get; set; }

        #endregion
    }

 }
