// Namespaces that the tutorial, option and account transfer files import (using) while taking no type from
// them: declared so that those using directives resolve.
namespace Consts { }
namespace WebAPI { }
namespace Server_Communication.SmartPhone { }
namespace SMVisualDefine { }
namespace WhiteCat { }
namespace Button { }
