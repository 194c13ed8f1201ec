/*
 * Collection factory for CategoryResum documents that adds a count of the stored categories.
 */
using Common.SharedObject.Category;
using Common.Datas.CollectionFactories;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.CineData.CollectionFactories
{
    public class CategoryResumCollectionFactory : CollectionFactory<CategoryResum>
    {
        public CategoryResumCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public long GetCategoriesCount()
        {
            // Counts on the client after loading every document into memory, so the cost grows
            // with the size of the collection.
            return GetCollectionQuery().ToList().Count;
        }
    }
}
