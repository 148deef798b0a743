// 名前空間 (using でだけ名前が出るもの)
namespace Controllers { }
namespace CoreSystem.Framework.MessageSystem { }
namespace CoreSystem.Framework.Loaders { }
namespace SelectFormatBase { }
namespace GameParameterBase { }
namespace TweenHelper { }
namespace CoreSystem.ExtensionTween { }
