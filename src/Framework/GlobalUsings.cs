global using static Ralvovo.Model.GlobalVariable;
