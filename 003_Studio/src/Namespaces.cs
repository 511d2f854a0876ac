// Namespaces that files here import (using) while taking no type from them: declared so that
// those using directives resolve.
namespace GlobalDataTable { }
namespace GlobalDefine { }
namespace PelbeNex.AssetBoundle { }
namespace PelbeNex.SoundManagers { }
namespace PelbeNex.Dialog { }
namespace PelbeNex.CommonTools { }
namespace PelbeNex.ConvertTools { }
namespace PelbeNex.Effect { }
namespace PelbeNex.StateMachines { }
namespace PelbeNex.Localizations { }
namespace UI.Thread { }
namespace GameInterface { }
namespace GameDefine.Config { }
namespace gossoServerConnection { }
namespace gossoServerCommonComponent { }
namespace gossoServerApp.ServerApplyServerWeb { }
namespace SGSDK { }
namespace MovementEffect { }
