// Project namespaces that files import with `using` but take nothing from; declared here so the
// imports resolve.
namespace XMLConfig { }
namespace LuaInterface { }
namespace GameCore { }
namespace CMessageCore { }
namespace Message { }
namespace Client.ResourceSystem { }
namespace U3D_Render { }
