// 名前空間。using行でだけ名を挙げられているもの
namespace dcm_lib.Util { }
namespace dcm_lib.MemMgr { }
namespace dcm_lib.Image.Ops { }
